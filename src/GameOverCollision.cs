/*
 * When an Enemy-tagged object touches this collider, tells the assigned game keeper and that enemy
 * to run GameOver; the enemy removes itself when it gets it.
 */
using UnityEngine;

public class GameOverCollision : MonoBehaviour
{
    public GameObject gameKeeper;
    void Start()
    {
       
    }

    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            gameKeeper.SendMessage("GameOver");
            collision.gameObject.SendMessage("GameOver");
        }
    }
}
