/*
 * Counts destroyTime down by frame time and removes the object once it reaches zero or less.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float destroyTime;

    void Start ()
    {

    }

    void Update ()
    {
        destroyTime -= Time.deltaTime;
        if(destroyTime <= 0)
        {
            ObjectDestroy();
        }
    }

    void ObjectDestroy()
    {
        Destroy(gameObject);
    }
}
