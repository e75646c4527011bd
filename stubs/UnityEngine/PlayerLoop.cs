// Plain stand-in for the Unity engine: the player loop that the host (example/) drives, frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>50 frames a second: Start, FixedUpdate with a physics step for every 0.02 s of
    /// scaled time, Update, due Invoke calls, then the frame's destroyed objects go.</summary>
    public static class PlayerLoop
    {
        const float FrameTime = 0.02f;

        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double at;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<(GameObject go, double at)> doomed = new List<(GameObject, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static double now, fixedTime;

        public static void RunFrame()
        {
            // Every frame counts as 0.02 s of unscaled time in this stub, not the measured real
            // time that Unity uses.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            StartNew();
            for (fixedTime += Time.deltaTime; fixedTime >= FrameTime - 1e-6; fixedTime -= FrameTime)
            {
                float frameDelta = Time.deltaTime;
                Time.deltaTime = FrameTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(FrameTime);
                Time.deltaTime = frameDelta;
                StartNew();
            }
            Broadcast("Update");
            RunInvokes();
            StartNew();
            foreach (var entry in doomed.Where(d => d.at <= now + 1e-6).ToList())
            {
                doomed.Remove(entry);
                Remove(entry.go);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) RunFrame();
        }

        /// <summary>Every object of the scene goes, as a scene load does; the clock starts again, so
        /// that a scene plays the same whatever came before it.</summary>
        internal static void Clear()
        {
            // The clock restarts at each scene load in this stub; in Unity Time.time keeps
            // counting from the start of the game.
            now = fixedTime = 0;
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            Physics2D.Clear();
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);

        internal static void Destroy(GameObject go, float t)
        {
            if (t <= 0f) go.dying = true;
            doomed.Add((go, now + t));
        }

        /// <summary>True for an object that is destroyed, or will be at the end of this frame.</summary>
        internal static bool Gone(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.dying || t.gameObject.destroyed) return true;
            return false;
        }

        /// <summary>
        /// Removal sends no OnDisable or OnDestroy in this stub, unlike Unity, which sends both to
        /// the scripts of a destroyed object.
        /// </summary>
        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            objects.Remove(go);
            invokes.RemoveAll(c => c.target.gameObject == go);
            go.transform.SetParent(null, true);
            foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
        }

        internal static void Disabled(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnDisable");
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active) Disabled(child.gameObject);
        }

        internal static void Schedule(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Call { target = target, method = method, at = now + time, rate = rate });
        }

        static void RunInvokes()
        {
            while (true)
            {
                Call due = invokes.Where(c => c.at <= now + 1e-6).OrderBy(c => c.at).FirstOrDefault();
                if (due == null) return;
                if (due.rate > 0f) due.at += due.rate;
                else invokes.Remove(due);
                Send(due.target, due.method);
            }
        }

        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Live().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.started && b.enabled).ToList()).Count > 0)
                foreach (MonoBehaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
        }

        static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToList())
                        if (behaviour.enabled && behaviour.started && go.activeInHierarchy) Send(behaviour, message);
        }

        /// <summary>Calls a Unity message by name, private ones too; what a script throws is printed
        /// with the script's name, and the loop goes on.</summary>
        public static void Send(MonoBehaviour target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(type.Name + "." + message + ": " + e.InnerException);
            }
        }
    }
}
