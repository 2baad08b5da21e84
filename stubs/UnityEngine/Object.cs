// Plain stand-in of the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }

    public class Object
    {
        string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in the engine, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => GameObject.Copy(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => GameObject.Copy(original, position, rotation);

        public static void Destroy(Object obj) => Engine.pendingDestroy.Add(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        /// <summary>
        /// Here the topmost ancestor of target is moved out of scene unloading even when target
        /// sits under a parent, whereas Unity acts only on root objects and only logs a warning for
        /// others.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform root = target is GameObject g ? g.transform : ((Component)target).transform;
            while (root.parent != null) root = root.parent;
            root.gameObject.ownScene = Engine.dontDestroyOnLoad;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.components.OfType<T>().ToArray();
        /// <summary>
        /// A tag that is not defined simply compares false here, whereas Unity reports an error for
        /// it.
        /// </summary>
        public bool CompareTag(string tag) => owner.tag == tag;
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal Scene ownScene;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { owner = this };
            components.Add(transform);
            ownScene = SceneManager.GetActiveScene();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Scene scene => transform.parent != null ? transform.parent.gameObject.scene : ownScene;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// Activation here sends only Awake, and only to components not yet awoken, and
        /// deactivation only drops coroutines; unlike Unity, no OnEnable or OnDisable message is
        /// sent from this method.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Wake();
            if (was && !activeInHierarchy) Engine.coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { owner = this };
            // As the engine's serializer does, public string and array fields are never null.
            foreach (var f in typeof(T).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (f.IsNotSerialized || f.GetValue(component) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(component, "");
                if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            components.Add(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are searched here too, whereas Unity's call without arguments skips
        /// components on inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                Engine.Send(b, methodName, value);
        }

        // Awake runs once per component, when its object is active in the hierarchy.
        internal void Wake()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (!activeInHierarchy) return;
                if (b.awoken || b.destroyed) continue;
                b.awoken = true;
                Engine.behaviours.Add(b);
                Engine.Send(b, "Awake");
            }
            foreach (Transform child in transform.children.ToArray())
                if (activeInHierarchy) child.gameObject.Wake();
        }

        // Instantiate: copies the hierarchy with its components' serialized fields into the active
        // scene; references inside the copied hierarchy point at the copies. The copy's root is named
        // "<name>(Clone)"; its children keep their names.
        internal static T Copy<T>(T original, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            // The clone is always made active here, whereas Unity gives it the original's active
            // state, so an inactive prefab yields an active copy in this stub.
            copy.activeSelf = true;
            copy.Wake();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { activeSelf = source.activeSelf, layer = source.layer, tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null) copy.transform.Attach(parent);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    // Private fields of user scripts are skipped even when marked SerializeField,
                    // and fields holding lists or serializable classes keep whatever the new
                    // instance's constructor gave them; Unity's Instantiate copies all such
                    // serialized fields.
                    if (f.IsNotSerialized || !(f.IsPublic || t.Assembly == typeof(Object).Assembly)) continue;
                    object value = f.GetValue(from);
                    if (value is Object o)
                        f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (value is Array array && (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()) || array.GetType().GetElementType().IsValueType))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object item && map.TryGetValue(item, out Object m)) copy.SetValue(m, i);
                        f.SetValue(to, copy);
                    }
                    else if (value == null || value is string || f.FieldType.IsValueType)
                        f.SetValue(to, value);
                }
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position, s = lossyScale;
                Quaternion r = rotation;
                Attach(value);
                position = p;
                rotation = r;
                Vector3 ps = value != null ? value.lossyScale : Vector3.one;
                localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }
}
