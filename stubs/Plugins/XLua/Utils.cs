// Stands in for xLua's Utils: the registration calls the generated wraps make.
using System;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public static class Utils
    {
        // Stack slots while an object registration is open: meta, methods, getters, setters.
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        // Stack slots while a class registration is open: class, class meta, static getters, setters.
        public const int CLS_IDX = -4;

        /// <summary>Opens the tables of a type's instance members (the counts are size hints).</summary>
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            KLua s = translator.State(L);
            s.CreateTable(0, meta_count);
            s.CreateTable(0, method_count);
            s.CreateTable(0, getter_count);
            s.CreateTable(0, setter_count);
        }

        /// <summary>
        /// Closes the instance registration: userdata of the type now use these members, then, as in
        /// xLua, those of its base type's wrap (type.BaseType; base_type only when type is null).
        /// </summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaCSFunction csIndexer,
            LuaCSFunction csNewIndexer, Type base_type, LuaCSFunction arrayIndexer, LuaCSFunction arrayNewIndexer)
        {
            KLua s = translator.State(L);
            translator.FinishObjectMeta(L, csIndexer, csNewIndexer, type == null ? base_type : type.BaseType);
            translator.SetMetaRef(type, s.Ref(LuaRegistry.Index));
        }

        /// <summary>Adds f under name to the table at idx (one of the slots above).</summary>
        public static void RegisterFunc(IntPtr L, int idx, string name, LuaCSFunction f)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            KLua s = translator.State(L);
            idx = s.AbsIndex(idx);
            s.PushString(name);
            translator.PushCSFunction(L, f);
            s.RawSet(idx);
        }

        /// <summary>Opens the class table (static members, constructor) of a type.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, LuaCSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            translator.BeginClass(translator.State(L), type);
            translator.pendingCreator = creator;
        }

        /// <summary>Closes the class registration: CS.&lt;namespace&gt;.&lt;Type&gt; gives this class table.</summary>
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            KLua s = translator.State(L);
            LuaCSFunction creator = translator.pendingCreator;
            translator.pendingCreator = null;
            translator.FinishClass(L, creator);
            translator.SetClassRef(type, s.Ref(LuaRegistry.Index));
        }
    }
}
