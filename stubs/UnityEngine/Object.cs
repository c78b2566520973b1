// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour):
// the scene is a plain list of game objects; nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies the object, its children and its components' public fields; references into the
        /// copied hierarchy point to the copy.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var copies = new Dictionary<Object, Object>();
            // Only a game object can be copied here, and a component fails the cast, whereas Unity
            // clones the component's game object and returns the copied component.
            GameObject copy = Copy(((GameObject)original).transform, null, copies);
            copy.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in copies)
                if (pair.Key is Component component && !(component is Transform))
                    foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        field.SetValue(pair.Value, Remap(field.GetValue(component), copies));
            copy.Wake();
            return copy;
        }

        static GameObject Copy(Transform original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.gameObject.active };
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.localPosition;
            copy.transform.localRotation = original.localRotation;
            copies[original.gameObject] = copy;
            copies[original] = copy.transform;
            foreach (Component component in original.gameObject.components.Skip(1))
                copies[component] = copy.Add(component.GetType());
            foreach (Transform child in original.children)
                Copy(child, copy.transform, copies);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], copies);
                return copy;
            }
            return value is Object original && copies.TryGetValue(original, out Object mapped) ? mapped : value;
        }

        /// <summary>
        /// Takes a game object and its children out of the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // The object leaves the scene at once, whereas Unity destroys it only at the end of
            // the current frame and also accepts a component.
            var gameObject = (GameObject)obj;
            foreach (Transform t in gameObject.transform.Hierarchy())
            {
                t.gameObject.inScene = false;
                GameObject.sceneObjects.Remove(t.gameObject);
            }
            gameObject.transform.SetParent(null, false);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> sceneObjects = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool active = true;
        public string tag = "Untagged";

        /// <summary>
        /// A new game object joins the scene.
        /// </summary>
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = (Transform)Add(typeof(Transform));
            this.inScene = inScene;
            if (inScene) sceneObjects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Add(type);
            Wake();
            return component;
        }

        internal Component Add(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Awakes the scripts of every active object in this hierarchy that have not woken yet.
        /// </summary>
        internal void Wake()
        {
            foreach (Transform t in transform.Hierarchy().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (MonoBehaviour script in t.gameObject.GetComponents<MonoBehaviour>())
                        if (!script.awake)
                        {
                            script.awake = true;
                            script.Call("Awake");
                        }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            return transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on each script of an active object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
                foreach (MonoBehaviour script in GetComponents<MonoBehaviour>()) script.Call(methodName, value);
        }

        /// <summary>
        /// An active object by its name, or by the end of its path such as "Road02/Trigger".
        /// </summary>
        public static GameObject Find(string name)
        {
            return sceneObjects.FirstOrDefault(g => g.activeInHierarchy && ("/" + g.Path()).EndsWith("/" + name));
        }

        string Path() => transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object uses gives an empty array, whereas Unity throws for a tag that
            // is not defined in the project.
            return sceneObjects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }
}
