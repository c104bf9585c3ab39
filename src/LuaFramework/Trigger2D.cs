using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Settings of a 2D trigger zone, read by Trigger2DLuaBehaviour.Init on the same object.
    /// </summary>
    public class Trigger2D : MonoBehaviour
    {
        public bool interactable;
        public bool inside;
        public bool enterInside;
        public bool interact;
        public bool exitInside;

        /// <summary>
        /// The trigger's state as handed to the Lua callbacks.
        /// </summary>
        public class Trigger2DLuaState
        {
        }
    }
}
