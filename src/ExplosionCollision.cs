/*
 * Moves this collider along its local y each frame and sends ObjectDestroy to each Enemy-tagged
 * object it touches.
 */
using UnityEngine;

public class ExplosionCollision : MonoBehaviour
{
    public float explosionSpeed;
    void Start()
    {

    }

    void Update()
    {
        transform.Translate(0, explosionSpeed, 0);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.SendMessage("ObjectDestroy");
        }
    }
}
