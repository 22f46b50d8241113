// Stand-in for the Unity engine: its player loop. The scene's objects, the pending Invoke calls,
// the running coroutines and the timed Destroy calls live here; PlayFrame plays one frame as the
// engine does, and ClearScene empties the scene so that the next one can be loaded.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // A timer due within this much of a frame's time runs in that frame.
        const double slack = 1e-6;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> routines = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        internal static double now;
        static int frame;

        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public GameObject target;
            public double due;
            public int frame; // the first frame it may run in
            public bool endOfFrame;
        }

        /// <summary>
        /// Plays one frame: Start for new behaviours, Update, the Invoke calls and coroutines that
        /// are due, the Destroy calls that are due, then the coroutines waiting for the frame's end.
        /// </summary>
        public static void PlayFrame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;

            foreach (MonoBehaviour b in Behaviours())
                if (b.Runs() && !b.started) { b.started = true; b.Call("Start"); }
            foreach (MonoBehaviour b in Behaviours())
                if (b.Runs() && b.started) b.Call("Update");

            foreach (Pending p in Due(invokes, false).OrderBy(p => p.due))
                if (!p.owner.destroyed && !p.owner.Call(p.method))
                    System.Console.Error.WriteLine("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
            foreach (Pending p in Due(routines, false)) Step(p);
            foreach (Pending p in Due(destroys, false)) Remove(p.target);
            foreach (Pending p in Due(routines, true)) Step(p);
        }

        /// <summary>
        /// Destroys every object of the scene and drops what was pending; game time starts again
        /// at 0. PlayerPrefs stay, as they do between scenes.
        /// </summary>
        public static void ClearScene()
        {
            foreach (GameObject go in objects.ToList()) Remove(go);
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            now = 0;
            frame = 0;
            Time.deltaTime = 0;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static List<Pending> Due(List<Pending> list, bool endOfFrame)
        {
            List<Pending> due = list.Where(p => p.endOfFrame == endOfFrame && p.frame <= frame && p.due <= now + slack).ToList();
            list.RemoveAll(due.Contains);
            return due;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Pending { owner = owner, method = method, due = now + time, frame = frame + 1 });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Pending { owner = owner, routine = routine });
        }

        // Runs a coroutine to its next yield and queues it by what it yielded.
        static void Step(Pending p)
        {
            if (p.owner.destroyed || !p.owner.gameObject.activeInHierarchy || !p.routine.MoveNext()) return;
            WaitForSeconds wait = p.routine.Current as WaitForSeconds;
            p.endOfFrame = p.routine.Current is WaitForEndOfFrame;
            p.frame = p.endOfFrame ? frame : frame + 1;
            p.due = now + (wait == null ? 0 : wait.seconds);
            routines.Add(p);
        }

        internal static void Destroy(GameObject target, float t)
        {
            destroys.Add(new Pending { target = target, due = now + t, frame = frame });
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
            go.transform.SetParent(null);
            Deactivated();
        }

        // Awake the first time, then OnEnable, for each behaviour of an object that has become
        // active, and so down its active children.
        internal static void Activated(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Enabled(b);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activated(child.gameObject);
        }

        internal static void Enabled(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
            if (b.enabled) b.Call("OnEnable");
        }

        // Coroutines stop when their object is deactivated or destroyed.
        internal static void Deactivated()
        {
            routines.RemoveAll(p => p.owner.destroyed || !p.owner.gameObject.activeInHierarchy);
        }
    }
}
