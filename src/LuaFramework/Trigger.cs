using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Settings of a 3D trigger zone, read by TriggerLuaBehaviour.Init on the same object.
    /// </summary>
    public class Trigger : MonoBehaviour
    {
        public bool interactable;
        public bool inside;
        public bool enterInside;
        public bool interact;
        public bool exitInside;
        public bool isStatic;

        /// <summary>
        /// The trigger's state as handed to the Lua callbacks.
        /// </summary>
        public class TriggerLuaState
        {
        }
    }
}
