// Stand-in for the Unity engine: the built-in components that the scripts use, and the analytics
// service, which here writes each event to the console.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            bools.TryGetValue(name, out value);
            return value;
        }
    }

    /// <summary>Plays no animation.</summary>
    public class Animation : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            System.Console.WriteLine("Analytics event " + customEventName + ": " + string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value)));
        }
    }
}
