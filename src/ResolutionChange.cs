using UnityEngine;

public class ResolutionChange : MonoBehaviour
{
    void Start ()
    {
        // Width 3200 by height 720, windowed, at 60 Hz.
        Screen.SetResolution(3200, 720, false, 60);
    }

    void Update ()
    {

    }
}
