// Stands in for xLua's LuaTable: reads and writes a Lua table from C# (metamethods apply).
using System;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaTable : LuaBase
    {
        internal LuaTable(KLua s, int idx, LuaEnv env) : base(s, idx, env)
        {
        }

        public TValue Get<TValue>(string key)
        {
            return Get<string, TValue>(key);
        }

        public TValue Get<TKey, TValue>(TKey key)
        {
            TValue value;
            Get(key, out value);
            return value;
        }

        /// <summary>this[key] as TValue; a Lua function becomes a delegate when TValue is one.</summary>
        public void Get<TKey, TValue>(TKey key, out TValue value)
        {
            KLua s = State;
            ObjectTranslator translator = luaEnv.translator;
            int top = s.GetTop();
            s.RawGetInteger(ObjectTranslator.RegistryIndex, translator.getRef);
            Push(s);
            translator.Push(s.Handle, key);
            try
            {
                translator.CallChecked(s, 2, 1);
                value = (TValue)translator.ToValue(s.Handle, -1, typeof(TValue));
            }
            finally
            {
                s.SetTop(top);
            }
        }

        public void Set<TKey, TValue>(TKey key, TValue value)
        {
            KLua s = State;
            ObjectTranslator translator = luaEnv.translator;
            int top = s.GetTop();
            s.RawGetInteger(ObjectTranslator.RegistryIndex, translator.setRef);
            Push(s);
            translator.Push(s.Handle, key);
            translator.Push(s.Handle, value);
            try
            {
                translator.CallChecked(s, 3, 0);
            }
            finally
            {
                s.SetTop(top);
            }
        }

        public int Length
        {
            get
            {
                KLua s = State;
                Push(s);
                int n = (int)s.RawLen(-1);
                s.Pop(1);
                return n;
            }
        }

        public override string ToString()
        {
            return "table :" + luaReference;
        }
    }
}
