// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject and Transform. Not Unity's code: only the members that src/,
// example/ and tests/ call. Host runs their messages; a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A copy of the object and its components, their serialized fields pointed at the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer, activeSelf = false };
            var map = new Dictionary<Component, Component>();
            // Only the components of original itself are copied: unlike Unity, which clones the
            // whole hierarchy, objects parented to the original get no copy here.
            foreach (var c in original.components)
                map[c] = c is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var pair in map)
                foreach (var field in Host.Serialized(pair.Key.GetType()))
                {
                    var value = field.GetValue(pair.Key);
                    if (value is Component c && map.ContainsKey(c)) value = map[c];
                    else if (ReferenceEquals(value, original)) value = copy;
                    field.SetValue(pair.Value, value);
                }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // As in Unity, what a script destroys goes at the end of the frame.
            if (t > 0 || Host.running)
            {
                Host.delayed.Add((obj, Host.time + t));
                return;
            }
            if (obj == null) return;
            Host.Change(() =>
            {
                if (obj is Component component)
                {
                    component.destroyed = true;
                    component.gameObject.components.Remove(component);
                }
                else if (obj is GameObject gameObject)
                {
                    foreach (var o in Host.objects)
                        for (var p = o.transform; p is not null; p = p.parent)
                            if (ReferenceEquals(p.gameObject, gameObject))
                            {
                                o.destroyed = true;
                                o.components.ForEach(k => k.destroyed = true);
                            }
                }
            });
        }

        public static void DontDestroyOnLoad(GameObject target) => target.persistent = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(o => o.live).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent, asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        internal bool live => !destroyed && !asset && activeSelf && (transform.parent is null || transform.parent.gameObject.live);

        public void SetActive(bool value) => Host.Change(() => activeSelf = value);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Host.Init(component);
            Attach(component);
            Host.Change(null);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Host.behaviours.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found is not null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) Host.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain world value with no tie to parent: unlike Unity, moving a parent here leaves its
        /// children where they are.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => Host.Change(() => m_Enabled = value); }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            coroutine.Step();
            if (!coroutine.done) Host.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            Host.Init(instance);
            return instance;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        private object wait;
        private double until;
        private int frame;

        internal void Step()
        {
            done = !routine.MoveNext();
            wait = done ? null : routine.Current;
            frame = Host.frame;
            if (wait is WaitForSeconds seconds) until = Host.time + seconds.seconds;
        }

        internal bool Ready() => wait is Coroutine inner ? inner.done
            : wait is WaitForSeconds ? Host.time >= until - 1e-6 : Host.frame > frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
