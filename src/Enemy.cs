/*
 * Enemy that picks a random speed and one of three visual variants at start, then moves along
 * negative z. ObjectDestroy, sent by bullets and explosions, reports the kill to the object named
 * GameKeeper, spawns explosion and death prefabs and removes the enemy. GameOver removes it
 * without reporting.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public GameObject deathPrefab;
    public GameObject gameKeeper;
    public GameObject explosion;
    public GameObject enemyType01;
    public GameObject enemyType02;
    public GameObject enemyType03;
    public float enemySpeedMin;
    public float enemySpeedMax;
    public int enemyType;
    float enemySpeed;

    void Start()
    {
        gameKeeper = GameObject.Find("GameKeeper");
        enemySpeed = Random.Range(enemySpeedMin, enemySpeedMax);
        // Integer Range gives 1 to 3; the <= and >= branches in EnemyType also cover any value
        // outside that range.
        enemyType = Random.Range(1,4);
        EnemyType();
    }

    void Update()
    {
        // The step is per frame, not scaled by Time.deltaTime, so distance per second follows the
        // frame rate.
        transform.Translate(0, 0, -enemySpeed);
    }
   
    void EnemyType()
    {
        if(enemyType <= 1)
        {
            enemyType01.gameObject.SetActive(true);
            enemyType02.gameObject.SetActive(false);
            enemyType03.gameObject.SetActive(false);
        }
        else if(enemyType == 2)
        {
            enemyType01.gameObject.SetActive(false);
            enemyType02.gameObject.SetActive(true);
            enemyType03.gameObject.SetActive(false);
        }
        else if (enemyType >= 3)
        {
            enemyType01.gameObject.SetActive(false);
            enemyType02.gameObject.SetActive(false);
            enemyType03.gameObject.SetActive(true);
        }
    }

    void ObjectDestroy()
    {
        // Reports the kill before the object is removed, so the receiver can count it.
        gameKeeper.SendMessage("EnemyDestroy");
        Instantiate(explosion, transform.position, transform.rotation);
        Instantiate(deathPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }

    void GameOver()
    {
        Destroy(gameObject);
    }
}
