// Stands in for Unity's engine (UnityEngine): Object with its fake null, Instantiate, Destroy and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && (object)c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
            set { if (this is Component c && (object)c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
        }

        internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = !Alive(x), yn = !Alive(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => Alive(this) ? $"{name} ({GetType().FullName})" : "null";

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        /// <summary>Destroys the object at the end of the frame (or t seconds later).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (Alive(obj)) Runtime.pendingDestroy.Add((obj, Time.time + t));
        }

        /// <summary>
        /// allowDestroyingAssets is ignored and the object goes through Runtime.DestroyNow whatever
        /// it is; Unity refuses to destroy assets unless this flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) => Runtime.DestroyNow(obj);

        /// <summary>Keeps a root object (or a component's root object) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects."); return; }
            go.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Runtime.Scene(true).FirstOrDefault(type.IsInstanceOfType);
        public static T[] FindObjectsOfType<T>() where T : Object => Runtime.Scene(true).OfType<T>().ToArray();

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // An object that is neither a GameObject nor a Component is copied shallowly, so
                // reference fields such as lists stay shared with the original; Unity copies such
                // objects through serialization, which gives the copy its own serialized data.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            root.m_Name = src.m_Name + "(Clone)";
            Transform t = root.transform;
            t.m_LocalPosition = src.transform.m_LocalPosition; t.m_LocalRotation = src.transform.m_LocalRotation; t.m_LocalScale = src.transform.m_LocalScale;
            Runtime.roots.Add(t);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            if (root.activeInHierarchy) Runtime.Propagate(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.m_Name, false) { m_Active = src.m_Active, layer = src.layer, tag = src.tag };
            map[src] = go;
            foreach (Component c in src.m_Components)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is RectTransform && !(copy is RectTransform)) copy = go.AddComponent<RectTransform>();
                if (!(c is Transform)) { copy.m_GameObject = go; go.m_Components.Add(copy); }
                map[c] = copy;
            }
            foreach (Transform child in src.transform.m_Children)
            {
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct.m_Parent = go.transform;
                go.transform.m_Children.Add(ct);
                ct.m_LocalPosition = child.m_LocalPosition; ct.m_LocalRotation = child.m_LocalRotation; ct.m_LocalScale = child.m_LocalScale;
            }
            return go;
        }

        static readonly Type[] CoreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        /// <summary>Copies the fields of a component as Unity's Instantiate does: references into the copied hierarchy are re-pointed.</summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
            for (Type t = from.GetType(); !CoreTypes.Contains(t); t = t.BaseType)
                CopyDeclared(t, from, to, map);
        }

        static void CopyDeclared(Type t, object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is visited, including private fields without SerializeField;
            // Unity's Instantiate copies only serialized fields, so private unmarked fields keep
            // their constructor values there.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute)) && Copies(f.GetValue(from)))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        // Unity copies values, objects, lists and [Serializable] classes; other references keep the copy's own value.
        static bool Copies(object v) => v == null || v is Object || v is string || v.GetType().IsValueType || v is Array || IsList(v) || IsSerializableClass(v);
        static bool IsList(object v) => v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>);
        static bool IsSerializableClass(object v) => v.GetType().IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && v.GetType().Namespace?.StartsWith("System") != true;

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (IsList(v))
            {
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) list.Add(CopyValue(e, map));
                return list;
            }
            if (!IsSerializableClass(v)) return v;
            if (map.TryGetValue(v, out object done)) return done;
            object c = Activator.CreateInstance(v.GetType(), true);
            map[v] = c;
            for (Type t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                CopyDeclared(t, v, c, map);
            return c;
        }
    }
}
