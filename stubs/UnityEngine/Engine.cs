// A plain stand-in for the Unity engine: the frame loop that the host runs, and the engine's settings and input.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static System.Action<string> sceneBuilder;
        public static bool quit;
        internal static string sceneToLoad;
        internal static List<GameObject> destroying = new List<GameObject>();
        static List<(MonoBehaviour owner, IEnumerator steps, double resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();
        static double time;

        public static void Load(string sceneName)
        {
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            contacts.Clear();
            sceneBuilder(sceneName);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour script in StartScripts())
            {
                if (script.gameObject.activeInHierarchy)
                {
                    script.Call("Update");
                }
            }
            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (time >= routine.resumeAt)
                {
                    routines.Remove(routine);
                    Resume(routine.owner, routine.steps);
                }
            }
            StartScripts();
            Collide();
            foreach (GameObject gameObject in destroying)
            {
                objects.Remove(gameObject);
                gameObject.destroyed = true;
            }
            destroying.Clear();
            if (sceneToLoad != null)
            {
                string sceneName = sceneToLoad;
                sceneToLoad = null;
                Load(sceneName);
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext())
            {
                // Every yielded value is read as a WaitForSeconds here; Unity also accepts null
                // and other yield instructions, which this stub cannot resume.
                routines.Add((owner, steps, time + ((WaitForSeconds)steps.Current).seconds));
            }
        }

        static List<MonoBehaviour> StartScripts()
        {
            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects.ToArray())
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour script && gameObject.activeInHierarchy)
                    {
                        scripts.Add(script);
                        if (!script.started)
                        {
                            script.started = true;
                            script.Call("Start");
                        }
                    }
                }
            }
            return scripts;
        }

        static void Collide()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject gameObject in objects)
            {
                BoxCollider box = gameObject.GetComponent<BoxCollider>();
                if (box != null && gameObject.activeInHierarchy)
                {
                    boxes.Add(box);
                }
            }
            HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    // Any two active boxes that start to overlap get OnCollisionEnter on both
                    // sides with no Rigidbody needed, unlike Unity, where one of the pair must
                    // have a non-kinematic Rigidbody.
                    if (boxes[i].Overlaps(boxes[j]))
                    {
                        touching.Add((boxes[i], boxes[j]));
                        if (!contacts.Contains((boxes[i], boxes[j])))
                        {
                            boxes[i].gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = boxes[j].gameObject });
                            boxes[j].gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = boxes[i].gameObject });
                        }
                    }
                }
            }
            contacts = touching;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        public static void Press(string name)
        {
            pressed.Add(name);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        /// <summary>
        /// Any pressed name counts as both a key and a button here, while Unity maps key names to
        /// keys and button names to Input Manager axes.
        /// </summary>
        public static bool GetKeyDown(string name)
        {
            return down.Contains(name);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool fullScreen = true;

        /// <summary>
        /// The new size and mode apply at once and the refresh rate is ignored, while Unity makes
        /// the switch only when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag that the host loops check, where Unity shuts the running player down.
        /// </summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
