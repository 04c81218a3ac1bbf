// Stands in for Unity: Object, GameObject, Component, Transform and MonoBehaviour, written from
// what the game's scripts call. A plain stand-in of the engine, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in memory: Object's null and bool checks follow a destroyed
    /// flag, GameObjects register with World when built, and each Transform keeps a parent and a
    /// child list from which world position and rotation are worked out.
    /// </summary>
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// A destroyed object equals null and is false, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => World.Clone(original, null, Quaternion.identity);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => World.Clone(original, position, rotation);

        /// <summary>
        /// Takes effect at the end of the frame, or once t seconds of scaled time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
                World.destroys.Add((obj, Time.time + t));
        }

        /// <summary>
        /// Unity honours this only for root objects and warns on a child; here a child, or a
        /// component on one, marks its whole root persistent.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, persistent;

        public Transform transform { get; }
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity throws when given a tag that is not
        /// defined.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Passing typeof(RectTransform) gives the object a RectTransform, as UI objects have.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            World.objects.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool InWorld => !destroyed && !transform.root.gameObject.asset;

        /// <summary>
        /// Activating wakes components that never woke; deactivating stops the coroutines below.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
                World.Wake(this);
            else
                World.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            World.Wake(this);
            return component;
        }

        /// <summary>
        /// Only an exact name matches here; Unity also takes a path such as "a/b" to reach a child.
        /// </summary>
        public static GameObject Find(string name) => World.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => World.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; the rest runs after each frame's Update.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            World.coroutines.Add(coroutine);
            World.Step(coroutine);
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine) => World.coroutines.RemoveAll(c => c.routine == routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Transform parent => parentTransform;
        public Transform root => parentTransform is null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            // No parent scale is applied here, unlike Unity, whose world position also scales by
            // the parents' scale.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// A direct child by name, active or not.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }
    }

    public class RectTransform : Transform { }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
