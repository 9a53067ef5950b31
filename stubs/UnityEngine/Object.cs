// A plain stand-in for the Unity engine: objects, their components and the scene they stand in.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A clone keeps the original's name here, while Unity adds "(Clone)" to it;
        /// GameObject.Find and the tests look clones up by the plain name.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject clone = original.Clone(clones);
            foreach (Object copy in clones.Values)
            {
                for (System.Type type = copy.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = field.GetValue(copy) as Object;
                        if (value != null && clones.ContainsKey(value))
                        {
                            field.SetValue(copy, clones[value]);
                        }
                    }
                }
            }
            clone.transform.parent = null;
            clone.transform.position = position;
            return clone;
        }

        public static void Destroy(GameObject gameObject)
        {
            Engine.destroying.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
            {
                Destroy(child.gameObject);
            }
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Alive(a), Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Only a destroyed GameObject compares equal to null here; in Unity a destroyed component,
        /// or a component on a destroyed object, does too.
        /// </summary>
        static Object Alive(Object value)
        {
            return value is GameObject gameObject && gameObject.destroyed ? null : value;
        }

        internal Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool destroyed;
        bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Engine.objects)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy)
                {
                    return gameObject;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The object and its children are searched whatever their active state, while Unity by
        /// default returns only components on active objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        /// <summary>
        /// A message that no script handles is dropped silently, while Unity by default logs an
        /// error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed)
            {
                throw new System.InvalidOperationException(name + " has been destroyed, but " + methodName + " is still sent to it.");
            }
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour script)
                {
                    script.Call(methodName, value);
                }
            }
        }

        internal GameObject Clone(Dictionary<Object, Object> clones)
        {
            GameObject copy = (GameObject)Copy();
            clones[this] = copy;
            Engine.objects.Add(copy);
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                clones[component] = component.Copy();
                copy.components.Add((Component)clones[component]);
            }
            Transform copyTransform = (Transform)clones[transform];
            copyTransform.children = new List<Transform>();
            foreach (Transform child in transform.children)
            {
                child.gameObject.Clone(clones);
                copyTransform.children.Add((Transform)clones[child]);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                position = world;
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return Quaternion.identity; }
        }

        public void Translate(float x, float y, float z)
        {
            localPosition = localPosition + new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        internal void Call(string methodName, object value = null)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new object[] { value }, null);
            }
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size;

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x
                && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject gameObject in Engine.objects)
                {
                    if (gameObject.tag == "MainCamera" && gameObject.activeInHierarchy)
                    {
                        return gameObject.GetComponent<Camera>();
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Adds the offset from the screen centre to the camera position, with no projection,
        /// unlike Unity, which projects through the camera. On a 3200-wide screen, x 1700 gives
        /// camera x + 100.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public AudioClip lastOneShot;

        /// <summary>
        /// isPlaying stays true once set, while in Unity it turns false when a clip that does not
        /// loop ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
