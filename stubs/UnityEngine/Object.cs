// Plain stand-in for the Unity engine: objects, components, behaviours and the transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;

        public virtual string name { get; set; }

        /// <summary>Removes a GameObject and its children at the end of the frame, t seconds on.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject is queued for removal here, so passing a component does nothing in
            // this stub, unlike Unity, which removes that component.
            if (obj is GameObject go) PlayerLoop.Destroy(go, t);
        }

        /// <summary>A deep copy named name + "(Clone)", a root at position; fields that point inside
        /// the copied hierarchy point at the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            // The rotation argument is ignored in this stub, so the copy keeps the original's
            // angles, whereas Unity gives the new root that rotation.
            copy.transform.position = position;
            foreach (MonoBehaviour behaviour in map.Values.OfType<MonoBehaviour>().ToList())
            {
                foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (field.GetValue(behaviour) is Object target && map.TryGetValue(target, out Object inCopy))
                        field.SetValue(behaviour, inCopy);
                PlayerLoop.Send(behaviour, "Awake");
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = original.transform.localPosition;
            go.transform.eulerAngles = original.transform.eulerAngles;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in original.transform.children.ToList())
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>The active objects or components of that type, in scene order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return PlayerLoop.Live().Cast<Object>().Concat(PlayerLoop.Live().SelectMany(o => o.components)).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed, dying;

        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            PlayerLoop.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only deactivation is reported in this stub (OnDisable); activating sends no
            // OnEnable, which Unity does send.
            if (was && !activeInHierarchy) PlayerLoop.Disabled(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (c is MonoBehaviour behaviour) PlayerLoop.Send(behaviour, "Awake");
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in PlayerLoop.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => PlayerLoop.Schedule(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => PlayerLoop.Schedule(this, methodName, time, repeatRate);
        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(c => c.target == this && c.method == methodName);

        /// <summary>As Unity copies a script: its public fields; the rest start as new.</summary>
        internal override Component Copy()
        {
            var copy = (MonoBehaviour)Activator.CreateInstance(GetType());
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                field.SetValue(copy, field.GetValue(this));
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            // World position here is just the sum of the parents' local positions, with no parent
            // rotation or scale applied as Unity does.
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 up
        {
            get
            {
                float angle = eulerAngles.z * Mathf.Deg2Rad;
                return new Vector3(-Mathf.Sin(angle), Mathf.Cos(angle), 0f);
            }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        /// <summary>
        /// Only a direct child with exactly that name matches in this stub; Unity also accepts a
        /// path such as "a/b".
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public void Translate(float x, float y, float z) => localPosition += new Vector3(x, y, z);
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}
