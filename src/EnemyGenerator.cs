/*
 * Spawns one enemy prefab after each random delay, at a random x on a fixed line at z 55. The
 * current wave chooses the prefab. WaveCounter raises the wave and shortens the delays through
 * NextWave. GameOver stops further spawning by clearing generateFlag.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    public GameObject enemy_LV01;
    public GameObject enemy_LV02;
    public GameObject enemy_LV03;
    public GameObject enemy_LV04;
    public GameObject enemy_LV05;
    public float generateTimeMin;
    public float generateTimeMax;
    public float adjust;
    public float enemyPosition;
    public int wave;
    public bool generateFlag;
    public Vector3 target;
    float generateTime;

    void Start()
    {
        generateTime = Random.Range(generateTimeMin, generateTimeMax);
        generateFlag = true;
    }

    void Update()
    {
        generateTime -= Time.deltaTime;
        // EnemyGenerate clears generateFlag and then sets it again, so only GameOver leaves it
        // off.
        if (generateTime <= 0 && generateFlag)
        {
            EnemyGenerate();
        }
    }

    void EnemyGenerate()
    {
        generateFlag = false;
        // The generator moves itself to the spawn point and spawns there. For example, with
        // enemyPosition 200, x falls between -200 and 200.
        target.x = Random.Range(-enemyPosition, enemyPosition);
        target.y = 0;
        target.z = 55;
        transform.position = target;
        // Wave 5 and every later wave use the LV05 prefab. A wave below 1 spawns nothing, but the
        // timer is still reset.
        if (wave == 1)
        {
            Instantiate(enemy_LV01, transform.position, transform.rotation);
        }else if(wave == 2)
        {
            Instantiate(enemy_LV02, transform.position, transform.rotation);
        }else if(wave == 3)
        {
            Instantiate(enemy_LV03, transform.position, transform.rotation);
        }
        else if (wave == 4)
        {
            Instantiate(enemy_LV04, transform.position, transform.rotation);
        }
        else if (wave >= 5)
        {
            Instantiate(enemy_LV05, transform.position, transform.rotation);
        }
        generateTime = Random.Range(generateTimeMin, generateTimeMax);
        generateFlag = true;
    }

    void NextWave()
    {
        wave++;
        // Each bound shrinks by the factor adjust on each wave until it is 0.05 or less. For
        // example, with adjust 0.9 a 2-second minimum becomes 1.8 seconds.
        if(generateTimeMin > 0.05f)
        {
            generateTimeMin = generateTimeMin * adjust;
        }

        if (generateTimeMax > 0.05f)
        {
            generateTimeMax = generateTimeMax * adjust;
        }
    }

    void GameOver()
    {
        generateFlag = false;
    }
}
