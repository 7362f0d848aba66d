// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// not the engine. It keeps the objects, their active state and components, and sends the messages
// the engine would send, found by name on each component's runtime type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !(o is null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : (other == null && !this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            // The type appears here by its short name, as in "Player (GameObject)", unlike Unity,
            // which writes the full name, as in "Player (UnityEngine.GameObject)".
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, true, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            EngineLoop.QueueDestroy(obj, 0);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T), false).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return FindObjectsOfType(type, false);
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }

        static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            // Only a null reference is refused here. A destroyed original passes this check, and
            // because the overloaded == below treats it as null, it gets a shallow copy. Unity
            // throws for a destroyed original as well.
            if (original is null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object that is neither a GameObject nor a Component gets a member-by-member
                // copy here, so its arrays, lists and class-typed fields stay shared with the
                // original. Unity copies such an object's serialized data into new instances.
                Object copy = (Object)Serialization.ShallowCopy(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneObjects(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    Serialization.CopyFields(c, (Component)pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            if (place)
            {
                root.transform.SetPositionAndRotation(position, rotation);
                root.transform.SetParent(parent, true);
            }
            else
            {
                root.transform.SetParent(parent, false);
            }
            EngineLoop.Activate(root);
            return map[original];
        }

        static GameObject CloneObjects(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType());
            go.activeSelf = source.activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            Serialization.CopyFields(source.transform, go.transform, map);
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    map[c] = go.AttachComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                GameObject childCopy = CloneObjects(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool activeSelfState = true;

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which rejects a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted here, unlike Unity, which reports an error for a layer outside 0 to
        /// 31.
        /// </summary>
        public int layer;

        public GameObject(string name) : this(name, typeof(Transform))
        {
        }

        public GameObject(string name, params Type[] components)
            : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform))
        {
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            transform = (Transform)AttachComponent(transformType);
            all.Add(this);
        }

        public bool activeSelf
        {
            get { return activeSelfState; }
            internal set { activeSelfState = value; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfState)
                {
                    return false;
                }
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfState == value)
            {
                return;
            }
            if (value)
            {
                activeSelfState = true;
                EngineLoop.Activate(this);
            }
            else
            {
                bool wasActive = activeInHierarchy;
                activeSelfState = false;
                if (wasActive)
                {
                    EngineLoop.Deactivate(this);
                }
            }
        }

        internal Component AttachComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AttachComponent(type);
            if (activeInHierarchy)
            {
                EngineLoop.Activate(this);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.CollectInChildren(found, includeInactive);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy)
                {
                    found.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            // A name is matched here only as a whole name, so "Parent/Child" finds only an object
            // named exactly that, unlike Unity, which reads a name containing '/' as a path down
            // the hierarchy.
            return all.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        internal bool awoken;
        internal bool enableSent;
        internal bool started;

        public GameObject gameObject { get { return gameObjectRef; } }
        public Transform transform { get { return gameObjectRef.transform; } }

        public override string name
        {
            get { return gameObjectRef.name; }
            set { gameObjectRef.name = value; }
        }

        public string tag
        {
            get { return gameObjectRef.tag; }
            set { gameObjectRef.tag = value; }
        }

        /// <summary>
        /// A tag that is not defined simply compares false here, while Unity reports it as an
        /// error.
        /// </summary>
        public bool CompareTag(string t)
        {
            return gameObjectRef.tag == t;
        }

        public T GetComponent<T>()
        {
            return gameObjectRef.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObjectRef.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return gameObjectRef.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectRef.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectRef.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>(bool includeInactive = false)
        {
            return gameObjectRef.GetComponentInParent<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledState = true;

        public bool enabled
        {
            get { return enabledState; }
            set
            {
                if (enabledState == value)
                {
                    return;
                }
                enabledState = value;
                if (awoken && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        enableSent = true;
                        Messages.Call(this, "OnEnable");
                    }
                    else if (enableSent)
                    {
                        enableSent = false;
                        Messages.Call(this, "OnDisable");
                    }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Nothing checks whether the GameObject is active or destroyed here, unlike Unity,
            // which refuses to start a coroutine on an inactive GameObject and logs an error.
            Coroutine c = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    /// <summary>
    /// Finds and calls a message by name on a component's runtime type, most-derived first, public
    /// or private, as the engine does.
    /// </summary>
    internal static class Messages
    {
        static Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type type, string message)
        {
            if (cache.TryGetValue((type, message), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == message && !m.IsAbstract && !m.IsGenericMethodDefinition)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null)
                {
                    break;
                }
            }
            cache[(type, message)] = found;
            return found;
        }

        /// <summary>
        /// Calls the message on one component; an exception is logged and the frame goes on.
        /// </summary>
        internal static object Call(Component c, string message, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), message);
            if (m == null)
            {
                return null;
            }
            int count = m.GetParameters().Length;
            try
            {
                return m.Invoke(c, count == 0 ? null : args.Take(count).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>
        /// Sends the message to every component of the GameObject that declares it.
        /// </summary>
        internal static void Send(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy)
                {
                    Call(c, message, args);
                }
            }
        }
    }

    /// <summary>
    /// Copies what the engine serializes: public and [SerializeField] fields of the game's own
    /// classes, [Serializable] classes, arrays and lists. Engine base-class state is left out.
    /// </summary>
    internal static class Serialization
    {
        internal static readonly Assembly engine = typeof(Object).Assembly;

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            fields.Reverse();
            return fields;
        }

        /// <summary>
        /// Arrays and lists pass this check whenever their element type does, so an int[][], a
        /// List&lt;List&lt;int&gt;&gt; or an int[,] counts as serializable here. Unity does not
        /// serialize a container of containers or a multidimensional array.
        /// </summary>
        internal static bool IsSerializable(Type t)
        {
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == engine || t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object ShallowCopy(object o)
        {
            return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
        }

        /// <summary>
        /// Copies a component's state onto its clone. Engine components keep all their own fields;
        /// the game's keep what is serialized.
        /// </summary>
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).enabledState = b.enabledState;
            }
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                if (t.Assembly != engine)
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                    {
                        f.SetValue(to, CopyEngineValue(f.GetValue(from), map));
                    }
                }
            }
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
            }
        }

        static object CopyEngineValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyEngineValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is ICollection && value.GetType().IsGenericType)
            {
                return Activator.CreateInstance(value.GetType(), value);
            }
            return value;
        }

        internal static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
        {
            // A null field of a game class stays null in the clone here. Unity's serializer fills
            // a null field of a plain [Serializable] class with a new default instance.
            if (value == null || value is string || type.IsPrimitive || type.IsEnum)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object copy) ? copy : o;
            }
            if (value is Array a)
            {
                Type element = type.GetElementType();
                Array copy = Array.CreateInstance(element, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), element, map), i);
                }
                return copy;
            }
            if (value is IList list && type.IsGenericType)
            {
                Type element = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, element, map));
                }
                return copy;
            }
            if (type.Assembly == engine)
            {
                return type.IsValueType ? value : ShallowCopy(value);
            }
            object result = ShallowCopy(value);
            foreach (FieldInfo f in SerializedFields(value.GetType()))
            {
                f.SetValue(result, CopyValue(f.GetValue(value), f.FieldType, map));
            }
            return result;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is discarded here, unlike Unity, which keeps it as componentMenu.
        /// </summary>
        public AddComponentMenu(string menuName)
        {
        }
    }
}
