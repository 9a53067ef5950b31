/*
 * Player ship that follows the mouse along x, clamped to ±220, and has only one bullet out at a
 * time. Firing clears bulletFlag, and BulletFlagOn from Bullet sets it again. NextWave from
 * WaveCounter raises the bullet level. GameOver freezes movement and firing. Touching an enemy
 * destroys the player.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public GameObject deathPrefab;
    public GameObject gameKeeper;
    public GameObject bullet_LV01;
    public GameObject bullet_LV02;
    public GameObject bullet_LV03;
    public GameObject bullet_LV04;
    public GameObject bullet_LV05;
    public int wave;
    public bool bulletFlag;
    public bool moveFlag;
    public Vector3 mouse;
    public Vector3 target;

    void Start()
    {
        bulletFlag = true;
        moveFlag = true;
    }

    void Update()
    {
        if (moveFlag)
        {
            mouse = Input.mousePosition;
            // A depth of 10 maps the screen point to world space at that distance from the camera.
            // The next lines overwrite z and y, so only x comes from the mouse.
            target = Camera.main.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, 10));
            target.z = transform.position.z;
            target.y = 0;
            // For example, a mouse position that maps to x 300 puts the ship at 220.
            if (target.x > 220f)
            {
                target.x = 220f;
            }
            else if (target.x < -220f)
            {
                target.x = -220f;
            }
            transform.position = target;
            // The fire check sits inside the moveFlag block, so GameOver stops firing as well as
            // movement.
            if (Input.GetButtonDown("Fire1") && bulletFlag)
            {
                Bullet();
            }
        }
    }

    void Bullet()
    {
        // Wave 5 and every later wave use the LV05 bullet prefab.
        if(wave == 1)
        {
            Instantiate(bullet_LV01, transform.position, transform.rotation);
        }else if(wave == 2)
        {
            Instantiate(bullet_LV02, transform.position, transform.rotation);
        }else if(wave == 3)
        {
            Instantiate(bullet_LV03, transform.position, transform.rotation);
        }else if(wave == 4)
        {
            Instantiate(bullet_LV04, transform.position, transform.rotation);
        }else if(wave >= 5)
        {
            Instantiate(bullet_LV05, transform.position, transform.rotation);
        }
        // Cleared after every shot. Bullet sends BulletFlagOn when it hits an enemy or when
        // BulletCollision destroys it.
        bulletFlag = false;
    }

    /// <summary>
    /// Sent by Bullet when it hits an enemy or the wall.
    /// </summary>
    void BulletFlagOn()
    {
        bulletFlag = true;
    }

    void NextWave()
    {
        wave++;
    }

    void ObjectDestroy()
    {
        // Notifies the game keeper before the object is destroyed; WaveCounter checks Player for
        // null because of this.
        gameKeeper.SendMessage("PlayerDestroy");
        Instantiate(deathPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void GameOver()
    {
        moveFlag = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            ObjectDestroy();
        }
    }
}
