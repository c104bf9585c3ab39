// Stand-in for UnityEngine.GameObject: components, active state with the life-cycle calls it triggers, Find, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true;
        [NonSerialized] internal bool activeState;          // last applied activeInHierarchy
        [NonSerialized] internal bool isAsset;
        Transform _transform;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inactive, bool rect)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.gameObjectField = this;
            this.components.Add(_transform);
            EngineLoop.objects.Add(this);
            activeState = !inactive;
        }

        public GameObject gameObject => this;
        public Transform transform => _transform;
        public bool activeSelf => activeSelfField;
        public bool activeInHierarchy => activeSelfField && !destroyed && !isAsset && (_transform.parentField == null || _transform.parentField.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            activeSelfField = value;
            RefreshActive(true);
        }

        // Applies activation changes to this subtree: Awake/OnEnable on activation, OnDisable on deactivation.
        internal void RefreshActive(bool notifyDeactivate)
        {
            bool now = activeInHierarchy;
            if (now != activeState)
            {
                activeState = now;
                foreach (Component c in components.ToArray())
                {
                    if (c.destroyed || !(c is Behaviour b)) continue;
                    if (now) b.Activate();
                    else if (notifyDeactivate) b.ObjectDeactivated();
                }
            }
            foreach (Transform t in _transform.children.ToArray()) t.gameObject.RefreshActive(notifyDeactivate);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null && !rt.IsAbstract) AddComponent(rt);
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && GetComponent(type) != null)
            {
                Debug.LogWarning("Can't add component '" + type.Name + "' to " + name + " because such a component is already added.");
                return null;
            }
            if (type == typeof(RectTransform) && !(_transform is RectTransform))
            {
                var rt = new RectTransform();
                rt.CopyFrom(_transform, null);
                rt.gameObjectField = this;
                rt.parentField = _transform.parentField;
                if (rt.parentField != null) rt.parentField.children[rt.parentField.children.IndexOf(_transform)] = rt;
                rt.children.AddRange(_transform.children);
                foreach (Transform ch in rt.children) ch.parentField = rt;
                components[0] = rt;
                _transform.destroyed = true;
                _transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectField = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public T[] GetComponents<T>() => GetComponents(typeof(T)).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive) => GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var res = new List<Component>();
            CollectChildren(type, includeInactive, res);
            return res.ToArray();
        }
        void CollectChildren(Type type, bool includeInactive, List<Component> res)
        {
            if (!includeInactive && !activeInHierarchy) return;
            res.AddRange(GetComponents(type));
            foreach (Transform t in _transform.children) t.gameObject.CollectChildren(type, includeInactive, res);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type) => GetComponentsInParent(type, false).FirstOrDefault();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            var res = new List<Component>();
            for (Transform t = _transform; t != null; t = t.parentField)
                if (includeInactive || t.gameObject.activeInHierarchy) res.AddRange(t.gameObject.GetComponents(type));
            return res.ToArray();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        // ---- messages ----
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    found |= mb.CallMessage(methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            foreach (Transform t in _transform.children.ToArray()) t.gameObject.BroadcastMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- finding ----
        // By name, or by path "a/b/c" ("/a/b" starts at a root); active objects only.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[0]) continue;
                if (rooted && go._transform.parentField != null) continue;
                Transform t = parts.Length == 1 ? go._transform : go._transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // a loaded asset (prefab): outside every scene until instantiated
        internal static GameObject CreateAsset(string name)
        {
            var go = new GameObject(name);
            EngineLoop.objects.Remove(go);
            go.isAsset = true;
            go.activeState = false;
            return go;
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            bool wasActive = activeState;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.destroyed) b.Teardown(wasActive);
            foreach (Transform t in _transform.children.ToArray()) t.gameObject.DestroyNow();
            foreach (Component c in components) c.destroyed = true;
            activeState = false;
            destroyed = true;
            _transform.SetParentRaw(null);
            EngineLoop.objects.Remove(this);
        }
    }
}
