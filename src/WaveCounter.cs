/*
 * Advances the wave every waveTime seconds. It resets its countdown and sends NextWave to the
 * player and to three enemy generators.
 */
using UnityEngine;

public class WaveCounter : MonoBehaviour
{
    public GameObject Player;
    public GameObject EnemyGenerator_S;
    public GameObject EnemyGenerator_M;
    public GameObject EnemyGenerator_L;
    public float waveTime;
    public float waveTimeCache;

    void Start()
    {
        waveTimeCache = waveTime;
    }

    void Update()
    {
        waveTimeCache -= Time.deltaTime;
        if(waveTimeCache <= 0f)
        {
            NextWave();
        }
    }

    void NextWave()
    {
        waveTimeCache = waveTime;
        // The player object is destroyed when an enemy hits it, so it is checked before the
        // message; the generators are not checked.
        if (Player != null)
        {
            Player.SendMessage("NextWave");
        }
        EnemyGenerator_S.SendMessage("NextWave");
        EnemyGenerator_M.SendMessage("NextWave");
        EnemyGenerator_L.SendMessage("NextWave");
    }
}
