/*
 * Ends the game when a living bird reaches this object by collision or trigger: the bird is reset
 * and hidden, and GameScene.Die is called. Dead birds are ignored, so falling bodies pass without
 * penalty.
 */
using UnityEngine;

public class BirdChecker : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<Bird>())
        {
            if (!coll.gameObject.GetComponent<Bird>().m_isAlive)
                return;
            coll.gameObject.GetComponent<Bird>().Reset();
            coll.gameObject.SetActive(false);
            GameScene.instance.Die();
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.GetComponent<Bird>())
        {
            if (!coll.gameObject.GetComponent<Bird>().m_isAlive)
                return;
            coll.gameObject.GetComponent<Bird>().Reset();
            coll.gameObject.SetActive(false);
            GameScene.instance.Die();
        }
    }
}
