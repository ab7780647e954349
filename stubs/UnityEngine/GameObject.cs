// Stand-in for the Unity engine (UnityEngine): a scene object with its components, and the
// engine's player loop. As in Unity, Awake runs once when the object is first active, OnEnable
// at each activation and Update once a frame, for the active objects of the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        private static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                behaviour.Activate();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Activate();
            }
        }

        private void Activate()
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Activate();
            }
            foreach (Transform child in transform.children.Where(child => child.gameObject.activeSelf))
            {
                child.gameObject.Activate();
            }
        }

        /// <summary>
        /// Calls the method of that name, private ones included, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Receive(methodName, value);
            }
        }

        /// <summary>
        /// Plays one frame of the player loop: Update on every script of the active objects.
        /// </summary>
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (GameObject go in scene.ToArray())
            {
                foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
                {
                    if (go.activeInHierarchy)
                    {
                        behaviour.Receive("Update");
                    }
                }
            }
        }
    }
}
