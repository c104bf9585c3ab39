// Stand-in for UnityEngine.Component and Behaviour (enabled state and the OnEnable/OnDisable it triggers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectField;

        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField?.transform;
        public override string name { get { return gameObjectField?.name; } set { if (gameObjectField != null) gameObjectField.name = value; } }
        public string tag { get { return gameObjectField.tag; } set { gameObjectField.tag = value; } }

        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
        public Component GetComponent(Type type) => gameObjectField.GetComponent(type);
        public T[] GetComponents<T>() => gameObjectField.GetComponents<T>();
        public Component[] GetComponents(Type type) => gameObjectField.GetComponents(type);
        public T GetComponentInChildren<T>() => gameObjectField.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObjectField.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => gameObjectField.GetComponentInChildren(type);
        public T[] GetComponentsInChildren<T>() => gameObjectField.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObjectField.GetComponentsInChildren<T>(includeInactive);
        public Component[] GetComponentsInChildren(Type type) => gameObjectField.GetComponentsInChildren(type);
        public T GetComponentInParent<T>() => gameObjectField.GetComponentInParent<T>();
        public Component GetComponentInParent(Type type) => gameObjectField.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObjectField.GetComponentsInParent<T>(includeInactive);
        /// <summary>
        /// A tag that is not defined just gives false in this stub, while Unity logs an error for
        /// it.
        /// </summary>
        public bool CompareTag(string tag) => gameObjectField.tag == tag;

        public void SendMessage(string methodName) { gameObjectField.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { gameObjectField.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectField.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName) { gameObjectField.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { gameObjectField.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { gameObjectField.BroadcastMessage(methodName, parameter, options); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'.");
                return;
            }
            if (this is Behaviour b) b.Teardown(gameObjectField.activeState);
            destroyed = true;
            gameObjectField.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized] bool _enabled = true;
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool enabledCalled;    // OnEnable has run and OnDisable not yet

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObjectField == null || !gameObjectField.activeState || destroyed) return;
                if (value) Activate(); else Deactivate();
            }
        }
        public bool isActiveAndEnabled => _enabled && !destroyed && gameObjectField != null && gameObjectField.activeState;

        // The object became active (or this was added to an active object, or enabled).
        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Register(this);
                OnAwake();
                if (destroyed || !gameObjectField.activeState) return;
            }
            if (_enabled && !enabledCalled)
            {
                enabledCalled = true;
                OnEnabled();
            }
        }
        internal void Deactivate()
        {
            if (!enabledCalled) return;
            enabledCalled = false;
            OnDisabled();
        }
        internal virtual void ObjectDeactivated() { Deactivate(); }
        internal void Teardown(bool wasActive)
        {
            Deactivate();
            if (awoken) OnDestroyed();
            EngineLoop.Unregister(this);
        }
        internal virtual void OnAwake() { }
        internal virtual void OnEnabled() { }
        internal virtual void OnDisabled() { }
        internal virtual void OnDestroyed() { }
    }
}
