// Stand-in for the Unity engine, not Unity itself: the objects of a scene, with only the members
// that src/, example/ and tests/ call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) {
            bool a_gone = ReferenceEquals(a, null) || a.destroyed;
            bool b_gone = ReferenceEquals(b, null) || b.destroyed;
            return a_gone || b_gone ? a_gone && b_gone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        /// <summary>Clones a GameObject, or a component's GameObject, with its children, at the scene's root.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = source.Clone();
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Unlike Unity, where Instantiate runs Awake on an active clone at once, the clone's
            // scripts here wait for the engine's next round of starting.
            if (original is GameObject) { return clone; }
            return clone.components[source.components.IndexOf((Component)original)];
        }

        /// <summary>A GameObject goes with its children; a component goes alone.</summary>
        public static void Destroy(Object obj) {
            // This stub removes the object at once; Unity's Destroy waits until the end of the
            // current frame, so there the object stays usable until then.
            if (obj is GameObject) { ((GameObject)obj).Remove(); return; }
            Component component = (Component)obj;
            component.gameObject.components.Remove(component);
            component.destroyed = true;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Joins the loaded scene.</summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            return (T)Attach(new T());
        }

        Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            foreach (Component component in components) {
                if (component is T) { return (T)component; }
            }
            return null;
        }

        public void SetActive(bool value) { activeSelf = value; }

        public static GameObject Find(string name) {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            // A tag that was never defined gives null here, unlike Unity, which throws.
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        internal GameObject Clone() {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components) {
                if (!(component is Transform)) { copy.Attach(component.Copy()); }
            }
            foreach (Transform child in transform.children) {
                GameObject child_copy = child.gameObject.Clone();
                child_copy.transform.localPosition = child.localPosition;
                child_copy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void Remove() {
            foreach (Transform child in transform.children.ToArray()) { child.gameObject.Remove(); }
            if (transform.parent != null) { transform.parent.children.Remove(transform); }
            Engine.objects.Remove(this);
            destroyed = true;
            foreach (Component component in components) { component.destroyed = true; }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>Looks on this object first, then down through its children.</summary>
        public T GetComponentInChildren<T>() where T : Component {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children) {
                if (found != null) { break; }
                found = child.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// This is a shallow copy: lists and other references are shared with the original, and
        /// private fields are copied too. Unity instead copies serialized fields into new values.
        /// </summary>
        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    /// <summary>Scripts: the frame loop calls their Awake, Start, Update and trigger methods.</summary>
    public class MonoBehaviour : Component {
        internal bool awoken, started;

        internal override Component Copy() {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    /// <summary>Position is kept relative to the parent; rotation is kept as it stands in the world.</summary>
    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position {
            // Only the parent's position is added; unlike Unity, the parent's rotation and scale
            // do not move the child.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform new_parent) { SetParent(new_parent, true); }

        public void SetParent(Transform new_parent, bool worldPositionStays) {
            Vector3 world = position;
            if (parent != null) { parent.children.Remove(this); }
            parent = new_parent;
            // A null parent throws here, unlike Unity, where SetParent(null) moves the object to
            // the scene's root.
            parent.children.Add(this);
            if (worldPositionStays) { position = world; }
        }

        public Transform FindChild(string name) {
            return children.Find(child => child.name == name);
        }

        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return children.GetEnumerator(); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
