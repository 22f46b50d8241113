// Stand-in for the Unity engine: GameObject and Transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; }

        public Transform transform { get; private set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>A new active object at the scene's root.</summary>
        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Deactivating calls no OnDisable in this stub, unlike Unity, which does; here it only
        /// stops the coroutines of objects that are no longer active.
        /// </summary>
        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) Engine.Activated(this);
            else if (wasActive && !activeInHierarchy) Engine.Deactivated();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(System.Type componentType)
        {
            Component c = (Component)System.Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if ((object)b != null && activeInHierarchy) Engine.Enabled(b);
            return c;
        }

        /// <summary>The objects with this tag that are active in the hierarchy.</summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }

        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            if ((object)this.parent != null) this.parent.children.Remove(this);
            this.parent = parent;
            if ((object)parent != null) parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }
}
