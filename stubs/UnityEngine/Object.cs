// Stand-in for UnityEngine.Object: identity, Unity's "== null" for destroyed objects, Instantiate (deep copy), Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace UnityEngine
{

    public class Object
    {
        static int nextId;
        [NonSerialized] int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal bool destroyPending;
        [NonSerialized] string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }
        public int GetInstanceID() => id;
        public override int GetHashCode() => id;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- destruction ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t > 0) EngineLoop.DestroyLater(obj, Time.time + t);
            else if (!obj.destroyPending) { obj.destroyPending = true; EngineLoop.DestroyLater(obj, -1); }
        }
        [Obsolete] public static void DestroyObject(Object obj) { Destroy(obj); }
        [Obsolete] public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub, so anything that is not already null is
        /// marked destroyed. Unity instead refuses to destroy an asset unless this flag is true,
        /// and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsNull(obj)) obj.DestroyNow();
        }
        internal virtual void DestroyNow() { destroyed = true; }

        // Only loading another scene destroys objects, and nothing loads one here.
        public static void DontDestroyOnLoad(Object target) { }

        // ---- finding ----
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type)
        {
            var res = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) res.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.destroyed && (!(c is Behaviour b) || b.enabled)) res.Add(c);
            }
            return res.ToArray();
        }

        // ---- instantiation ----
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
        public static Object Instantiate(Object original) => Clone(original, null, false, null, Quaternion.identity);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, Quaternion.identity);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, true, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, true, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion rot)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A plain Object that is not a GameObject or Component gets only a shallow
                // MemberwiseClone here. Its reference-type fields, arrays and lists stay shared
                // with the original. Unity instead copies such objects through serialization, so
                // nested serializable data is duplicated.
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(srcGo, map);
            var pairs = map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList();
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            foreach (var p in map) if (p.Key is Transform t) ((Transform)p.Value).CopyFrom(t, map);
            root.name = srcGo.name + "(Clone)";
            Transform rt = root.transform;
            if (pos.HasValue)
            {
                rt.SetParent(parent, false);
                rt.position = pos.Value;
                rt.rotation = rot;
            }
            else
            {
                Vector3 wp = srcGo.transform.position; Quaternion wr = srcGo.transform.rotation;
                rt.SetParent(parent, false);
                if (worldStays) { rt.position = wp; rt.rotation = wr; }
            }
            root.RefreshActive(false);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true, src.transform is RectTransform);
            map[src] = go;
            map[src.transform] = go.transform;
            go.activeSelfField = src.activeSelfField;
            go.tag = src.tag;
            go.layer = src.layer;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObjectField = go;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cg = CloneTree(ch.gameObject, map);
                cg.transform.parentField = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }

        // Copy the serialized state of a component: engine types keep all their fields,
        // project types the fields Unity serializes (public or [SerializeField], not [NonSerialized]).
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly && !engine || IsDelegateField(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = CopyValue(f.GetValue(src), map, engine, 0, out bool ok);
                    if (ok) f.SetValue(dst, v);
                }
            }
        }

        static bool IsDelegateField(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return true;
            Type e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : null;
            return e != null && typeof(Delegate).IsAssignableFrom(e);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine, int depth, out bool ok)
        {
            ok = true;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (depth > 8) { ok = engine; return v; }
            Type t = v.GetType();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, engine, depth + 1, out _), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) nl.Add(CopyValue(e, map, engine, depth + 1, out _));
                return nl;
            }
            if (t.IsSerializable && t.Assembly != typeof(object).Assembly || t.Assembly == typeof(Object).Assembly && !(v is IEnumerable))
            {
                object n = FormatterServices.GetUninitializedObject(t);
                ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ci != null) ci.Invoke(n, null);
                CopyFields(v, n, map);
                return n;
            }
            ok = engine;
            return v;
        }
    }
}
