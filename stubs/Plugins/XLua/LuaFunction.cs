// Stands in for xLua's LuaFunction: calls a Lua function from C#; a Lua error becomes a LuaException.
using System;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class LuaFunction : LuaBase
    {
        internal LuaFunction(KLua s, int idx, LuaEnv env) : base(s, idx, env)
        {
        }

        public object[] Call(params object[] args)
        {
            return Call(args, null);
        }

        /// <summary>Calls with args; returns every result, converted to returnTypes where given.</summary>
        public object[] Call(object[] args, Type[] returnTypes)
        {
            KLua s = State;
            ObjectTranslator translator = luaEnv.translator;
            int top = s.GetTop();
            Push(s);
            int n = args == null ? 0 : args.Length;
            for (int i = 0; i < n; i++)
            {
                translator.Push(s.Handle, args[i]);
            }
            try
            {
                translator.CallChecked(s, n, -1);
                int count = s.GetTop() - top;
                // With no results this gives an empty array; xLua's Call gives null then.
                object[] results = new object[count];
                for (int i = 0; i < count; i++)
                {
                    Type type = returnTypes != null && i < returnTypes.Length ? returnTypes[i] : typeof(object);
                    results[i] = translator.ToValue(s.Handle, top + 1 + i, type);
                }
                return results;
            }
            finally
            {
                s.SetTop(top);
            }
        }

        /// <summary>The call behind delegates made from this function: one result of returnType.</summary>
        internal object InvokeForDelegate(object[] args, Type returnType)
        {
            KLua s = State;
            ObjectTranslator translator = luaEnv.translator;
            int top = s.GetTop();
            Push(s);
            for (int i = 0; i < args.Length; i++)
            {
                translator.Push(s.Handle, args[i]);
            }
            try
            {
                bool hasResult = returnType != typeof(void);
                translator.CallChecked(s, args.Length, hasResult ? 1 : 0);
                return hasResult ? translator.ToValue(s.Handle, -1, returnType) : null;
            }
            finally
            {
                s.SetTop(top);
            }
        }

        public T Cast<T>() where T : class
        {
            KLua s = State;
            Push(s);
            try
            {
                return luaEnv.translator.GetDelegate<T>(s.Handle, -1);
            }
            finally
            {
                s.Pop(1);
            }
        }

        public override string ToString()
        {
            return "function :" + luaReference;
        }
    }
}
