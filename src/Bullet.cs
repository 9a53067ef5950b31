/*
 * Moves a bullet forward each frame. When it hits an object tagged Enemy, it tells the enemy to
 * destroy itself, lets the player fire again by message and then removes itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public GameObject playerPrefab;
    public float bulletSpeed;

    void Start()
    {
        playerPrefab = GameObject.Find("Player");
    }

    void Update()
    {
        transform.Translate(0, 0, bulletSpeed);
    }

    void ObjectDestroy()
    {
        if (playerPrefab != null)
        {
            // Player clears its firing flag on each shot, and only this message sets it again.
            playerPrefab.SendMessage("BulletFlagOn");
        }
        Destroy(gameObject);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            collision.gameObject.SendMessage("ObjectDestroy");
            ObjectDestroy();
        }
    }
}
