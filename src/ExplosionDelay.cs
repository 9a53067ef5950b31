/*
 * Waits delayTime seconds after start, then activates the assigned collision and explosion objects
 * together, so both the collider and the effect appear only after the delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionDelay : MonoBehaviour
{
    public GameObject collision;
    public GameObject explosion;
    public float delayTime;

    void Start()
    {
        StartCoroutine(Delay());
    }

    void Update()
    {

    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(delayTime);
        collision.gameObject.SetActive(true);
        explosion.gameObject.SetActive(true);
    }
}
