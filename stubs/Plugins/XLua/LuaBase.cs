// Stands in for xLua's LuaBase: a C# handle on a Lua value, kept in the Lua registry.
using System;
using KeraLua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public abstract class LuaBase : IDisposable
    {
        protected int luaReference;
        protected LuaEnv luaEnv;
        bool disposed;

        internal LuaBase(KLua s, int idx, LuaEnv env)
        {
            s.PushCopy(idx);
            luaReference = s.Ref(LuaRegistry.Index);
            luaEnv = env;
        }

        ~LuaBase()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            // The finalizer thread must not touch Lua: the reference is freed on the next Tick.
            luaEnv.ReleaseReference(luaReference, disposing);
        }

        internal void Push(KLua s)
        {
            s.RawGetInteger(ObjectTranslator.RegistryIndex, luaReference);
        }

        internal KLua State
        {
            get
            {
                if (luaEnv.translator == null)
                {
                    throw new InvalidOperationException("the LuaEnv is disposed");
                }
                return luaEnv.translator.state;
            }
        }

        public override bool Equals(object o)
        {
            LuaBase other = o as LuaBase;
            // Unlike xLua, which first requires both handles to have the same C# type, this stub
            // compares any two handles on one LuaEnv by raw equality, and a disposed env gives
            // false.
            if (other == null || other.luaEnv != luaEnv || luaEnv.translator == null)
            {
                return false;
            }
            KLua s = State;
            Push(s);
            other.Push(s);
            bool equal = s.RawEqual(-1, -2);
            s.Pop(2);
            return equal;
        }

        public override int GetHashCode()
        {
            KLua s = State;
            Push(s);
            int hash = s.ToPointer(-1).GetHashCode();
            s.Pop(1);
            return hash;
        }
    }
}
