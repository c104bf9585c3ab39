// Stands in for xLua's ObjectTranslatorPool: finds the translator of a Lua state (or of one of its threads).
using System;
using System.Collections.Generic;
using System.Text;
using KLua = KeraLua.Lua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        static readonly ObjectTranslatorPool instance = new ObjectTranslatorPool();

        public static ObjectTranslatorPool Instance
        {
            get { return instance; }
        }

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr lastL;
        ObjectTranslator lastTranslator;

        internal void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
        }

        internal void Remove(IntPtr L)
        {
            translators.Remove(L);
            lastL = IntPtr.Zero;
            lastTranslator = null;
        }

        public ObjectTranslator Find(IntPtr L)
        {
            if (L == lastL && lastTranslator != null)
            {
                return lastTranslator;
            }
            ObjectTranslator translator;
            if (!translators.TryGetValue(L, out translator))
            {
                // A coroutine thread belongs to the translator of its main state.
                try
                {
                    translators.TryGetValue(KLua.FromIntPtr(L).MainThread.Handle, out translator);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            lastL = L;
            lastTranslator = translator;
            return translator;
        }

        /// <summary>The KeraLua view of a state or thread, reading and writing UTF-8.</summary>
        internal KLua State(IntPtr L)
        {
            ObjectTranslator translator = Find(L);
            if (translator != null && translator.state.Handle == L)
            {
                return translator.state;
            }
            KLua s = KLua.FromIntPtr(L);
            s.Encoding = Encoding.UTF8;
            return s;
        }
    }
}
