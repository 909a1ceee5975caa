// Stand-in for the Unity engine (not Unity itself): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members the game and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool dead;
        public virtual string name { get; set; }
        internal virtual bool Dead => dead;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.Dead;
        // A destroyed object compares equal to null, as under Unity.
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && Gone(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only GameObjects can be cloned or destroyed here, because any other Object fails the
            // cast to GameObject. Unity also accepts a component and clones its object or removes
            // just that component.
            Transform t = ((GameObject)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Engine.Clone((GameObject)(Object)original, position, rotation);
        /// <summary>
        /// A component passed here throws on the cast; Unity's Destroy removes only that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
        public static void DestroyImmediate(Object obj) => Engine.Kill((GameObject)obj);
        public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).keep = true;
    }

    public class GameObject : Object
    {
        internal List<Component> parts = new List<Component>();
        internal bool prefab, keep, active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { go = this };
            parts.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activation(this, value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            parts.Add(c);
            if (!Engine.Held(this) && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
        public void SendMessage(string method) => Engine.Send(this, method);

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.tag == tag).ToArray();

        /// <summary>Host only: takes this object and its children out of the scene, as a prefab asset.</summary>
        public GameObject Prefab()
        {
            foreach (GameObject g in Engine.Tree(this)) { g.prefab = true; Engine.objects.Remove(g); }
            return this;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        internal override bool Dead => dead || go.dead;
        public T GetComponent<T>() => go.GetComponent<T>();
        public void SendMessage(string method) => go.SendMessage(method);
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (!value) Off();
                else if (go.activeInHierarchy && !Engine.Held(go) && (!(this is MonoBehaviour m) || m.awoken)) On();
            }
        }
        /// <summary>Runs when the component becomes enabled on an active object.</summary>
        internal virtual void On() { }
        internal virtual void Off() { }
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void Invoke(string method, float time) => Engine.Later(this, time, 0, () => Engine.Send(this, method));
        public void InvokeRepeating(string method, float time, float repeatRate) => Engine.Later(this, time, repeatRate, () => Engine.Send(this, method));
        public static void print(object message) => Debug.Log(message);
        internal override void On() => Engine.Send(this, "OnEnable");
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> kids = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        public Quaternion rotation = Quaternion.identity;

        // World position: the parent's position plus localPosition; no rotation or scale is inherited.
        public Vector3 position
        {
            get => up == null ? localPosition : up.position + localPosition;
            set => localPosition = up == null ? value : value - up.position;
        }
        public Transform parent
        {
            get => up;
            set => SetParent(value);
        }
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            up?.kids.Remove(this);
            up = p;
            p?.kids.Add(this);
            position = world;
        }
        public Transform GetChild(int index) => kids[index];
        public int childCount => kids.Count;
    }

    public class RectTransform : Transform { }
}
