using XLua;

namespace LuaFramework
{
    /// <summary>
    /// A behaviour that carries a Lua script environment.
    /// </summary>
    public interface GenericLuaBehaviour
    {
        LuaTable GetScriptEnv();
    }
}
