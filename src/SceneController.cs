/*
 * Loads the scene named in sceneName when Fire1 is pressed and quits on Cancel; SceneChange gives
 * the same load as a public method.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour
{
    public string sceneName;
    void Start ()
    {
		
	}

	void Update ()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            SceneManager.LoadScene(sceneName);
        }

        if (Input.GetButtonDown("Cancel"))
        {
            GameQuit();
        }
    }

    public void SceneChange()
    {
        SceneManager.LoadScene(sceneName);
    }

    void GameQuit()
    {
        // Application.Quit has no effect while running in the editor.
        Application.Quit();
    }
}
