// Stand-in for the Unity engine: Object, Component, Behaviour and MonoBehaviour.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>Removes the object and its children after t seconds of game time.</summary>
        public static void Destroy(Object obj, float t = 0.0f)
        {
            Engine.Destroy((GameObject)obj, t);
        }

        /// <summary>A copy of the object with its name, tag and its components' fields.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(false);
            copy.tag = original.tag;
            copy.transform.position = position;
            foreach (Component c in original.components)
                if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
            copy.SetActive(original.activeSelf);
            return copy;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.destroyed;
            bool yNull = (object)y == null || y.destroyed;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            MonoBehaviour b = copy as MonoBehaviour;
            if ((object)b != null) { b.awoken = false; b.started = false; }
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                bool wasEnabled = isEnabled;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (!wasEnabled && value && (object)b != null && gameObject.activeInHierarchy) Engine.Enabled(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the named method, at any access level, after time seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        /// <summary>Runs the routine at once to its first yield, then on by what it yields.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }

        internal bool Runs()
        {
            return !destroyed && enabled && gameObject.activeInHierarchy;
        }

        // Calls the parameterless method of that name that the most derived class declares.
        internal bool Call(string methodName)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, flags, null, System.Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
            return false;
        }
    }
}
