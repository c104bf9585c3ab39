namespace LuaFramework
{
    /// <summary>
    /// The entering collider's state as handed to the Lua trigger callbacks.
    /// </summary>
    public class ColliderLuaState
    {
    }
}
