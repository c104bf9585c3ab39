/*
 * Shared base for the Lua-driven behaviours: Awake calls the overridable Load hook, and
 * GetScriptEnv returns the Lua table in scrtipEnv that subclasses read functions from.
 */
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

namespace XLuaExtension
{
    [LuaCallCSharp]
    public abstract class BaseLuaBehaviour : LuaBehaviour, GenericLuaBehaviour
    {
        protected LuaTable scrtipEnv;

        public virtual void Awake()
        {
            Load();
        }
        
        public virtual void Load()
        {
            
        }

        public LuaTable GetScriptEnv()
        {
            return scrtipEnv;
        }
    }
}
