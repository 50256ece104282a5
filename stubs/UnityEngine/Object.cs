// Stand-in for the Unity engine (UnityEngine), which is not on this machine: objects, components,
// the hierarchy, finds by name and tag, and messages sent by method name. It has no physics,
// rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only a null reference gives false here; Unity also gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        /// <summary>Clones the object's GameObject with its children and components.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            GameObject copy = source.Clone(null);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (component != null)
            {
                return copy.GetComponent(original.GetType());
            }
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";

        private bool active = true;

        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)this.components[0]; }
        }

        public bool activeSelf
        {
            get { return this.active; }
        }

        public bool activeInHierarchy
        {
            get { return this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody rigidbody
        {
            get { return this.GetComponent<Rigidbody>(); }
        }

        public AudioSource audio
        {
            get { return this.GetComponent<AudioSource>(); }
        }

        public Animation animation
        {
            get { return this.GetComponent<Animation>(); }
        }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            this.active = value;
        }

        /// <summary>
        /// Unity calls Awake at once on an added behaviour; here nothing runs until Host.Frame
        /// calls Start.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)this.GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in this.components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        /// <summary>
        /// Includes components of inactive children, unlike Unity, whose default leaves inactive
        /// children out.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            this.Collect(found);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component component in this.components)
            {
                if (component is T)
                {
                    found.Add((T)component);
                }
            }
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.Collect(found);
            }
        }

        /// <summary>
        /// Compares the whole name only; Unity also takes a path with slashes through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject obj in Host.objects)
            {
                if (obj.name == name && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject obj in Host.objects)
            {
                if (obj.tag == tag && obj.activeInHierarchy)
                {
                    found.Add(obj);
                }
            }
            return found.ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        public void SendMessage(string methodName)
        {
            this.SendMessage(methodName, null);
        }

        /// <summary>Calls the method of that name, public or not, on each component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in this.components.ToArray())
            {
                received = component.Call(methodName, value) || received;
            }
            if (!received)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal List<Component> Components
        {
            get { return this.components; }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(this.name);
            copy.tag = this.tag;
            copy.active = this.active;
            copy.transform.parent = parent;
            copy.transform.position = this.transform.position;
            copy.transform.eulerAngles = this.transform.eulerAngles;
            copy.transform.localScale = this.transform.localScale;
            for (int i = 1; i < this.components.Count; i++)
            {
                copy.components.Add(this.components[i].CopyTo(copy));
            }
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return this.gameObject.rigidbody; }
        }

        public AudioSource audio
        {
            get { return this.gameObject.audio; }
        }

        public T GetComponent<T>() where T : Component
        {
            return this.gameObject.GetComponent<T>();
        }

        internal bool Call(string methodName, object value)
        {
            MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            return true;
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)this.MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>The host calls Start once, then Update each frame, while it is active and enabled.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        private List<string> invoking = new List<string>();

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            MonoBehaviour target = this;
            this.invoking.Add(methodName);
            Host.Schedule(time, delegate { target.invoking.Remove(methodName); target.Call(methodName, null); });
        }

        public bool IsInvoking(string methodName)
        {
            return this.invoking.Contains(methodName);
        }

        /// <summary>
        /// Steps run from Host's schedule and go on after the object is deactivated, unlike Unity,
        /// which stops a deactivated object's coroutines.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Host.Schedule(wait != null ? wait.seconds : 0, delegate { this.StartCoroutine(routine); });
            }
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            copy.invoking = new List<string>();
            return copy;
        }
    }

    public sealed class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
