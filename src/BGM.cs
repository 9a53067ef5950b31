/*
 * Picks one of three assigned clips at random when the scene starts and plays it through the
 * AudioSource on the same object; nothing changes the track afterwards.
 */
using UnityEngine;

public class BGM : MonoBehaviour
{
    public int bgmNumber;
    AudioSource audioSource;

    public AudioClip bgm01;
    public AudioClip bgm02;
    public AudioClip bgm03;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Integer Random.Range excludes the upper bound, so this yields 1, 2 or 3, one value per
        // clip.
        bgmNumber = Random.Range(1, 4);
        if(bgmNumber == 1)
        {
            BGM01();
        }else if(bgmNumber == 2)
        {
            BGM02();
        }else if(bgmNumber == 3)
        {
            BGM03();
        }
    }

    void Update()
    {

    }

    void BGM01()
    {
        audioSource.clip = bgm01;
        audioSource.Play();
    }

    void BGM02()
    {
        audioSource.clip = bgm02;
        audioSource.Play();
    }

    void BGM03()
    {
        audioSource.clip = bgm03;
        audioSource.Play();
    }
}
