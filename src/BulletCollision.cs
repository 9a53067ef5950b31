/*
 * Destroys any Bullet-tagged object that touches this one; that also lets the player fire again.
 */
using UnityEngine;

public class BulletCollision : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Bullet")
        {
            collision.gameObject.SendMessage("ObjectDestroy");
        }
    }
}
