using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Base of the Lua-bound behaviours: Init is where a behaviour binds its script, and the five
    /// flags are the trigger settings the Trigger behaviours copy from their Trigger component.
    /// </summary>
    public class LuaBehaviour : MonoBehaviour
    {
        public bool interactable;
        public bool inside;
        public bool enterInside;
        public bool interact;
        public bool exitInside;

        public virtual void Init()
        {
        }
    }
}
