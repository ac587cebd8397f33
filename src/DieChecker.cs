/*
 * Recycles any bird entering its trigger, alive or dead, by resetting and hiding it without ending
 * the game.
 */
using UnityEngine;

public class DieChecker : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.GetComponent<Bird>())
        {
            coll.gameObject.GetComponent<Bird>().Reset();
            coll.gameObject.SetActive(false);
        }
    }
}
