using UnityEngine;

public class Cake : MonoBehaviour
{
    public GameObject m_objectCakeAsset;
    public TextMesh m_textNumber;


    // Use this for initialization
    void Start ()
    {
    }
	
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// The first collision makes the cake kinematic, so gravity and contacts no longer move it.
    /// Later hits return early.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (GetComponent<Rigidbody2D>().isKinematic)
            return;

        GetComponent<Rigidbody2D>().isKinematic = true;
    }
}
