// Stands in for xLua's ObjectTranslator: moves values between C# and Lua 5.4 (KeraLua).
// C# objects live in Lua as userdata holding an index into this translator's object list;
// the same reference object always comes back as the same userdata while Lua holds it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public partial class ObjectTranslator
    {
        internal const int RegistryIndex = (int)LuaRegistry.Index;

        internal readonly LuaEnv luaEnv;
        internal readonly KLua state;

        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceComparer.Instance);

        readonly Dictionary<Type, Action<IntPtr>> delayWrap = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<Type, int> metaRefs = new Dictionary<Type, int>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();

        // Every C# function Lua can call sits here; the native closure carries its index.
        readonly List<LuaCSFunction> functions = new List<LuaCSFunction>();
        static readonly KeraLua.LuaFunction trampoline = Trampoline;

        // Delegates made from Lua functions, so the same function gives the same delegate and
        // a delegate pushed back to Lua gives the original function.
        readonly Dictionary<KeyValuePair<IntPtr, Type>, WeakReference> delegateCache = new Dictionary<KeyValuePair<IntPtr, Type>, WeakReference>();
        readonly ConditionalWeakTable<Delegate, XLua.LuaFunction> delegateOrigins = new ConditionalWeakTable<Delegate, XLua.LuaFunction>();

        string pendingError;
        internal bool closing;
        internal LuaCSFunction pendingCreator;

        // Registry references of the helpers the boot chunk returns (see LuaEnv).
        internal int helpersRef, errRef, wrapRef, cacheRef, getRef, setRef;
        int commonMetaRef, reflGetRef, reflSetRef, reflStaticGetRef, reflStaticSetRef, reflNewRef;

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            state = KLua.FromIntPtr(L);
        }

        // ---- Registration ----

        /// <summary>Registers a wrap's loader; it runs the first time Lua needs the type.</summary>
        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWrap[type] = loader;
        }

        bool LoadWrap(KLua s, Type type)
        {
            Action<IntPtr> loader;
            if (!delayWrap.TryGetValue(type, out loader))
            {
                return false;
            }
            delayWrap.Remove(type);
            loader(s.Handle);
            return true;
        }

        internal void SetMetaRef(Type type, int reference)
        {
            metaRefs[type] = reference;
        }

        internal void SetClassRef(Type type, int reference)
        {
            classRefs[type] = reference;
        }

        /// <summary>Pushes the metatable for userdata of this type, building it on first use.</summary>
        void PushTypeMeta(KLua s, Type type)
        {
            int reference;
            if (!metaRefs.TryGetValue(type, out reference))
            {
                if (!LoadWrap(s, type) || !metaRefs.TryGetValue(type, out reference))
                {
                    // No wrap: every member goes through reflection.
                    s.NewTable();
                    s.NewTable();
                    s.NewTable();
                    s.NewTable();
                    FinishObjectMeta(s.Handle, null, null);
                    s.PushCopy(-1);
                    reference = s.Ref(LuaRegistry.Index);
                    s.Pop(1);
                    metaRefs[type] = reference;
                }
            }
            s.RawGetInteger(RegistryIndex, reference);
        }

        /// <summary>
        /// With meta, methods, getters and setters on the stack top, fills meta's index handlers
        /// (registered members first, then those of the nearest of baseType and its bases that has a
        /// wrap or a metatable already, else reflection) and leaves only meta on the stack.
        /// </summary>
        internal void FinishObjectMeta(IntPtr L, LuaCSFunction csIndexer, LuaCSFunction csNewIndexer, Type baseType = null)
        {
            KLua s = State(L);
            int setters = s.GetTop();
            PushHelper(s, "objmeta");
            s.PushCopy(setters - 3);
            s.PushCopy(setters - 2);
            s.PushCopy(setters - 1);
            s.PushCopy(setters);
            PushFunctionOrNil(s, csIndexer);
            PushFunctionOrNil(s, csNewIndexer);
            while (baseType != null && !delayWrap.ContainsKey(baseType) && !metaRefs.ContainsKey(baseType))
            {
                baseType = baseType.BaseType;
            }
            if (baseType != null)
            {
                // The base type's own index handlers, which end in reflection.
                PushTypeMeta(s, baseType);
                s.GetField(-1, "__index");
                s.GetField(-2, "__newindex");
                s.Remove(-3);
            }
            else
            {
                s.RawGetInteger(RegistryIndex, reflGetRef);
                s.RawGetInteger(RegistryIndex, reflSetRef);
            }
            s.RawGetInteger(RegistryIndex, commonMetaRef);
            CallChecked(s, 9, 0);
            s.Pop(3);
        }

        /// <summary>
        /// With the class table, its metatable, static getters and setters on the stack top,
        /// makes the class callable and indexable and leaves only the class table.
        /// </summary>
        internal void FinishClass(IntPtr L, LuaCSFunction creator)
        {
            KLua s = State(L);
            int setters = s.GetTop();
            PushHelper(s, "classmeta");
            s.PushCopy(setters - 3);
            s.PushCopy(setters - 2);
            s.PushCopy(setters - 1);
            s.PushCopy(setters);
            if (creator != null)
            {
                PushCSFunction(L, creator);
            }
            else
            {
                s.RawGetInteger(RegistryIndex, reflNewRef);
            }
            s.RawGetInteger(RegistryIndex, reflStaticGetRef);
            s.RawGetInteger(RegistryIndex, reflStaticSetRef);
            CallChecked(s, 7, 0);
            s.Pop(3);
        }

        /// <summary>Pushes the class table of a type (CS.&lt;namespace&gt;.&lt;Type&gt;).</summary>
        internal void PushClass(KLua s, Type type)
        {
            int reference;
            if (!classRefs.TryGetValue(type, out reference))
            {
                if (!LoadWrap(s, type) || !classRefs.TryGetValue(type, out reference))
                {
                    BeginClass(s, type);
                    FinishClass(s.Handle, null);
                    s.PushCopy(-1);
                    reference = s.Ref(LuaRegistry.Index);
                    s.Pop(1);
                    classRefs[type] = reference;
                }
            }
            s.RawGetInteger(RegistryIndex, reference);
        }

        internal void BeginClass(KLua s, Type type)
        {
            s.NewTable();
            s.PushString("UnderlyingSystemType");
            Push(s.Handle, type);
            s.RawSet(-3);
            s.NewTable();
            s.NewTable();
            s.NewTable();
        }

        void PushHelper(KLua s, string name)
        {
            s.RawGetInteger(RegistryIndex, helpersRef);
            s.PushString(name);
            s.RawGet(-2);
            s.Remove(-2);
        }

        void PushFunctionOrNil(KLua s, LuaCSFunction f)
        {
            if (f == null)
            {
                s.PushNil();
            }
            else
            {
                PushCSFunction(s.Handle, f);
            }
        }

        internal void CallChecked(KLua s, int nargs, int nresults)
        {
            if (s.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string msg = s.ToString(-1, false) ?? "error object is not a string";
                s.Pop(1);
                throw new LuaException(msg);
            }
        }

        /// <summary>Creates the reflection handlers shared by every type (called once by LuaEnv).</summary>
        internal void InitShared()
        {
            KLua s = state;
            reflGetRef = RefFunction(s, ReflectionGet);
            reflSetRef = RefFunction(s, ReflectionSet);
            reflStaticGetRef = RefFunction(s, ReflectionStaticGet);
            reflStaticSetRef = RefFunction(s, ReflectionStaticSet);
            reflNewRef = RefFunction(s, ReflectionNew);

            s.NewTable();
            SetField(s, "__gc", CollectObject);
            SetField(s, "__tostring", ObjectToString);
            SetField(s, "__eq", ObjectEquals);
            SetField(s, "__len", ObjectLength);
            SetField(s, "__call", ObjectCall);
            SetField(s, "__add", L => CallOperator(L, "op_Addition"));
            SetField(s, "__sub", L => CallOperator(L, "op_Subtraction"));
            SetField(s, "__mul", L => CallOperator(L, "op_Multiply"));
            SetField(s, "__div", L => CallOperator(L, "op_Division"));
            SetField(s, "__unm", L => CallOperator(L, "op_UnaryNegation"));
            SetField(s, "__lt", L => CallOperator(L, "op_LessThan"));
            SetField(s, "__le", L => CallOperator(L, "op_LessThanOrEqual"));
            s.PushBoolean(true);
            s.SetField(-2, "__xobj");
            commonMetaRef = s.Ref(LuaRegistry.Index);
        }

        int RefFunction(KLua s, LuaCSFunction f)
        {
            PushCSFunction(s.Handle, f);
            return s.Ref(LuaRegistry.Index);
        }

        void SetField(KLua s, string name, LuaCSFunction f)
        {
            PushCSFunction(s.Handle, f);
            s.SetField(-2, name);
        }

        // ---- C# functions called from Lua ----

        /// <summary>
        /// Pushes a C# function as a Lua function. An error it reports (luaL_error or an
        /// exception) comes back as a marker plus message, which the Lua-side wrapper raises.
        /// </summary>
        public void PushCSFunction(IntPtr L, LuaCSFunction f)
        {
            KLua s = State(L);
            int id = functions.Count;
            functions.Add(f);
            s.RawGetInteger(RegistryIndex, wrapRef);
            s.PushInteger(id);
            s.PushCClosure(trampoline, 1);
            s.Call(1, 1);
        }

        static int Trampoline(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            if (translator == null || translator.closing)
            {
                // The state is closing: finalizers of our userdata have nothing left to free.
                return 0;
            }
            KLua s = translator.State(L);
            LuaCSFunction f = translator.functions[(int)s.ToInteger(KLua.UpValueIndex(1))];
            string outer = translator.pendingError;
            translator.pendingError = null;
            int n;
            try
            {
                n = f(L);
            }
            catch (TargetInvocationException e)
            {
                translator.pendingError = "c# exception:" + (e.InnerException ?? e);
                n = 0;
            }
            catch (Exception e)
            {
                translator.pendingError = "c# exception:" + e;
                n = 0;
            }
            string error = translator.pendingError;
            translator.pendingError = outer;
            if (error != null)
            {
                s.SetTop(0);
                s.RawGetInteger(RegistryIndex, translator.errRef);
                s.PushString(error);
                return 2;
            }
            return n;
        }

        internal void SetPendingError(string msg)
        {
            pendingError = msg ?? "error";
        }

        internal KLua State(IntPtr L)
        {
            return L == state.Handle ? state : ObjectTranslatorPool.Instance.State(L);
        }

        // ---- C# to Lua ----

        public void Push(IntPtr L, object o)
        {
            KLua s = State(L);
            if (o == null)
            {
                s.PushNil();
                return;
            }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.String:
                    s.PushString((string)o);
                    return;
                case TypeCode.Boolean:
                    s.PushBoolean((bool)o);
                    return;
                // Enum values reach these cases through their underlying type code, so this stub
                // pushes them as plain Lua integers; xLua itself pushes enum values as userdata.
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                    // Enums go to Lua as their number, the same as CS.Some.Enum.Value gives.
                    s.PushInteger(Convert.ToInt64(o));
                    return;
                case TypeCode.UInt64:
                    s.PushInteger(unchecked((long)Convert.ToUInt64(o)));
                    return;
                case TypeCode.Char:
                    s.PushInteger((char)o);
                    return;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    s.PushNumber(Convert.ToDouble(o));
                    return;
            }
            if (o is byte[])
            {
                s.PushBuffer((byte[])o);
                return;
            }
            if (o is IntPtr)
            {
                s.PushLightUserData((IntPtr)o);
                return;
            }
            if (o is LuaBase)
            {
                ((LuaBase)o).Push(s);
                return;
            }
            if (o is LuaCSFunction)
            {
                PushCSFunction(L, (LuaCSFunction)o);
                return;
            }
            XLua.LuaFunction origin;
            if (o is Delegate && delegateOrigins.TryGetValue((Delegate)o, out origin))
            {
                origin.Push(s);
                return;
            }
            // A destroyed engine object reads as nil in Lua.
            UnityEngine.Object uo = o as UnityEngine.Object;
            // This stub pushes nil for a destroyed engine object. xLua passes the reference
            // through unchanged, so there such an object reaches Lua as a userdata that is not
            // nil.
            if (!ReferenceEquals(uo, null) && uo == null)
            {
                s.PushNil();
                return;
            }
            if (o.GetType().IsValueType)
            {
                PushNewUserData(s, o);
                return;
            }
            int index;
            if (reverseMap.TryGetValue(o, out index))
            {
                s.RawGetInteger(RegistryIndex, cacheRef);
                s.RawGetInteger(-1, index);
                s.Remove(-2);
                if (s.Type(-1) == LuaType.UserData)
                {
                    return;
                }
                s.Pop(1);
            }
            index = PushNewUserData(s, o);
            reverseMap[o] = index;
            s.RawGetInteger(RegistryIndex, cacheRef);
            s.PushCopy(-2);
            s.RawSetInteger(-2, index);
            s.Pop(1);
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        int PushNewUserData(KLua s, object o)
        {
            int index;
            if (freeSlots.Count > 0)
            {
                index = freeSlots.Pop();
                objects[index] = o;
            }
            else
            {
                index = objects.Count;
                objects.Add(o);
            }
            IntPtr p = s.NewUserData(4);
            Marshal.WriteInt32(p, index);
            PushTypeMeta(s, o.GetType());
            s.SetMetaTable(-2);
            return index;
        }

        // ---- Lua to C# ----

        /// <summary>The object-list index of our userdata at idx, or -1 for any other value.</summary>
        int GetObjectIndex(KLua s, int idx)
        {
            if (s.Type(idx) != LuaType.UserData || !s.GetMetaTable(idx))
            {
                return -1;
            }
            s.PushString("__xobj");
            s.RawGet(-2);
            bool ours = s.ToBoolean(-1);
            s.Pop(2);
            return ours ? Marshal.ReadInt32(s.ToUserData(idx)) : -1;
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            int index = GetObjectIndex(State(L), idx);
            return index < 0 ? null : objects[index];
        }

        /// <summary>Replaces the C# value behind our userdata at idx (used for structs passed by ref).</summary>
        internal bool ReplaceObject(IntPtr L, int idx, object value)
        {
            int index = GetObjectIndex(State(L), idx);
            if (index < 0)
            {
                return false;
            }
            objects[index] = value;
            return true;
        }

        public object GetObject(IntPtr L, int idx, Type type)
        {
            KLua s = State(L);
            idx = s.AbsIndex(idx);
            switch (s.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return null;
                case LuaType.Boolean:
                    return s.ToBoolean(idx);
                case LuaType.Number:
                    return NumberTo(s, idx, type);
                case LuaType.String:
                    if (type == typeof(byte[]))
                    {
                        return s.ToBuffer(idx, false);
                    }
                    if (type == typeof(char) && s.RawLen(idx) > 0)
                    {
                        return s.ToString(idx, false)[0];
                    }
                    return s.ToString(idx, false);
                case LuaType.LightUserData:
                    return s.ToUserData(idx);
                case LuaType.Function:
                    if (typeof(Delegate).IsAssignableFrom(type) && type != typeof(Delegate))
                    {
                        return GetDelegate(L, idx, type);
                    }
                    return new XLua.LuaFunction(s, idx, luaEnv);
                case LuaType.Table:
                    if (type == typeof(object) || type == typeof(LuaTable) || type.IsAssignableFrom(typeof(LuaTable)))
                    {
                        return new LuaTable(s, idx, luaEnv);
                    }
                    return TableTo(s, idx, type);
                case LuaType.UserData:
                    return FastGetCSObj(L, idx);
            }
            return null;
        }

        static object NumberTo(KLua s, int idx, Type type)
        {
            bool isInt = s.IsInteger(idx);
            long l = isInt ? s.ToInteger(idx) : (long)s.ToNumber(idx);
            double d = s.ToNumber(idx);
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t.IsEnum)
            {
                return Enum.ToObject(t, l);
            }
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.SByte: return (sbyte)l;
                case TypeCode.Byte: return (byte)l;
                case TypeCode.Int16: return (short)l;
                case TypeCode.UInt16: return (ushort)l;
                case TypeCode.Int32: return (int)l;
                case TypeCode.UInt32: return (uint)l;
                case TypeCode.Int64: return l;
                case TypeCode.UInt64: return (ulong)l;
                case TypeCode.Char: return (char)l;
                case TypeCode.Single: return (float)d;
                case TypeCode.Double: return d;
                case TypeCode.Decimal: return (decimal)d;
                case TypeCode.String: return s.ToString(idx, false);
            }
            return isInt ? (object)l : d;
        }

        /// <summary>A Lua table as a C# array, list or plain object (public fields and properties by name).</summary>
        object TableTo(KLua s, int idx, Type type)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                int n = (int)s.RawLen(idx);
                IList list = type.IsArray ? (IList)Array.CreateInstance(elem, n) : (IList)Activator.CreateInstance(type);
                for (int i = 1; i <= n; i++)
                {
                    s.RawGetInteger(idx, i);
                    object v = ToValue(s.Handle, -1, elem);
                    s.Pop(1);
                    if (type.IsArray)
                    {
                        list[i - 1] = v;
                    }
                    else
                    {
                        list.Add(v);
                    }
                }
                return list;
            }
            // Beyond arrays and List<>, this stub only copies same-named public fields and
            // writable, non-indexed properties. A Dictionary<,> therefore comes back empty, and an
            // interface gives null. xLua fills a Dictionary<,> from the table's key–value pairs
            // and can map a table to an interface.
            if (type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type)
                || (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null))
            {
                return null;
            }
            object obj = Activator.CreateInstance(type);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                s.PushString(field.Name);
                s.RawGet(idx);
                if (!s.IsNil(-1))
                {
                    field.SetValue(obj, ToValue(s.Handle, -1, field.FieldType));
                }
                s.Pop(1);
            }
            foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!prop.CanWrite || prop.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                s.PushString(prop.Name);
                s.RawGet(idx);
                if (!s.IsNil(-1))
                {
                    prop.SetValue(obj, ToValue(s.Handle, -1, prop.PropertyType), null);
                }
                s.Pop(1);
            }
            return obj;
        }

        /// <summary>GetObject, giving the type's default instead of null for value types.</summary>
        internal object ToValue(IntPtr L, int idx, Type type)
        {
            object o = GetObject(L, idx, type);
            if (o == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return Activator.CreateInstance(type);
            }
            if (o != null && !type.IsInstanceOfType(o) && o is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
            {
                return Convert.ChangeType(o, type);
            }
            return o;
        }

        public void Get<T>(IntPtr L, int idx, out T v)
        {
            v = (T)ToValue(L, idx, typeof(T));
        }

        public T[] GetParams<T>(IntPtr L, int idx)
        {
            int top = State(L).GetTop();
            T[] result = new T[Math.Max(0, top - idx + 1)];
            for (int i = idx; i <= top; i++)
            {
                result[i - idx] = (T)ToValue(L, i, typeof(T));
            }
            return result;
        }

        public bool Assignable<T>(IntPtr L, int idx)
        {
            return Assignable(L, idx, typeof(T));
        }

        internal bool Assignable(IntPtr L, int idx, Type type)
        {
            KLua s = State(L);
            if (type.IsByRef)
            {
                type = type.GetElementType();
            }
            if (type == typeof(object))
            {
                return true;
            }
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            switch (s.Type(idx))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !type.IsValueType || t != type;
                case LuaType.Boolean:
                    return t == typeof(bool);
                case LuaType.Number:
                    return t.IsEnum || t == typeof(char) || (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) && t != typeof(UIntPtr)) || t == typeof(decimal);
                case LuaType.String:
                    return t == typeof(string) || t == typeof(byte[]);
                case LuaType.LightUserData:
                    return t == typeof(IntPtr);
                case LuaType.Function:
                    return t == typeof(XLua.LuaFunction) || (typeof(Delegate).IsAssignableFrom(t) && t != typeof(Delegate) && t != typeof(MulticastDelegate));
                case LuaType.Table:
                    if (t == typeof(LuaTable) || t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    {
                        return true;
                    }
                    return !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && t != typeof(string)
                        && !typeof(Delegate).IsAssignableFrom(t) && !typeof(UnityEngine.Object).IsAssignableFrom(t)
                        && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null);
                case LuaType.UserData:
                    int index = GetObjectIndex(s, idx);
                    return index >= 0 && (objects[index] == null || t.IsInstanceOfType(objects[index]));
            }
            return false;
        }

        // ---- Delegates from Lua functions ----

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return GetDelegate(L, idx, typeof(T)) as T;
        }

        internal Delegate GetDelegate(IntPtr L, int idx, Type type)
        {
            KLua s = State(L);
            switch (s.Type(idx))
            {
                case LuaType.Function:
                    var key = new KeyValuePair<IntPtr, Type>(s.ToPointer(idx), type);
                    WeakReference weak;
                    Delegate d;
                    if (delegateCache.TryGetValue(key, out weak) && (d = weak.Target as Delegate) != null)
                    {
                        return d;
                    }
                    var fn = new XLua.LuaFunction(s, idx, luaEnv);
                    d = DelegateBridge.Create(type, fn);
                    delegateCache[key] = new WeakReference(d);
                    delegateOrigins.Add(d, fn);
                    return d;
                case LuaType.UserData:
                    return FastGetCSObj(L, idx) as Delegate;
            }
            return null;
        }

        /// <summary>Forgets cached delegates that were collected.</summary>
        internal void PruneDelegates()
        {
            var dead = new List<KeyValuePair<IntPtr, Type>>();
            foreach (var entry in delegateCache)
            {
                if (!entry.Value.IsAlive)
                {
                    dead.Add(entry.Key);
                }
            }
            foreach (var key in dead)
            {
                delegateCache.Remove(key);
            }
        }

        // ---- Shared metamethods ----

        int CollectObject(IntPtr L)
        {
            KLua s = State(L);
            int index = Marshal.ReadInt32(s.ToUserData(1));
            object o = objects[index];
            objects[index] = null;
            freeSlots.Push(index);
            int current;
            if (o != null && reverseMap.TryGetValue(o, out current) && current == index)
            {
                reverseMap.Remove(o);
            }
            return 0;
        }

        int ObjectToString(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            State(L).PushString(o == null ? "null" : o.ToString());
            return 1;
        }

        int ObjectEquals(IntPtr L)
        {
            State(L).PushBoolean(Equals(FastGetCSObj(L, 1), FastGetCSObj(L, 2)));
            return 1;
        }

        int ObjectLength(IntPtr L)
        {
            object o = FastGetCSObj(L, 1);
            if (o is Array)
            {
                State(L).PushInteger(((Array)o).Length);
                return 1;
            }
            if (o is ICollection)
            {
                State(L).PushInteger(((ICollection)o).Count);
                return 1;
            }
            return LuaDLL.Lua.luaL_error(L, "attempt to get length of " + o);
        }

        int ObjectCall(IntPtr L)
        {
            Delegate d = FastGetCSObj(L, 1) as Delegate;
            if (d == null)
            {
                return LuaDLL.Lua.luaL_error(L, "attempt to call a C# object that is not a delegate");
            }
            return CallMethods(L, new MethodBase[] { d.GetType().GetMethod("Invoke") }, d, 2, "delegate");
        }

        int CallOperator(IntPtr L, string name)
        {
            var candidates = new List<MethodBase>();
            for (int i = 1; i <= 2; i++)
            {
                object o = FastGetCSObj(L, i);
                if (o != null)
                {
                    foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (m.Name == name)
                        {
                            candidates.Add(m);
                        }
                    }
                }
            }
            KLua s = State(L);
            if (name == "op_UnaryNegation")
            {
                s.SetTop(1);
            }
            return CallMethods(L, candidates.ToArray(), null, 1, name);
        }

        sealed class ReferenceComparer : IEqualityComparer<object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
