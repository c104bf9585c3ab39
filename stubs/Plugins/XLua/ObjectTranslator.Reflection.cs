// Stands in for xLua's reflection access: C# members of types without a registered wrap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public partial class ObjectTranslator
    {
        sealed class TypeMembers
        {
            internal readonly Dictionary<string, MemberInfo[]> instance = new Dictionary<string, MemberInfo[]>();
            internal readonly Dictionary<string, MemberInfo[]> statics = new Dictionary<string, MemberInfo[]>();
            internal readonly Dictionary<string, int> methodRefs = new Dictionary<string, int>();
        }

        readonly Dictionary<Type, TypeMembers> memberCache = new Dictionary<Type, TypeMembers>();

        TypeMembers Members(Type type)
        {
            TypeMembers members;
            if (!memberCache.TryGetValue(type, out members))
            {
                members = new TypeMembers();
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
                foreach (var group in type.GetMembers(flags).GroupBy(m => m.Name))
                {
                    var inst = group.Where(m => !IsStatic(m)).ToArray();
                    var stat = group.Where(IsStatic).ToArray();
                    if (inst.Length > 0)
                    {
                        members.instance[group.Key] = inst;
                    }
                    if (stat.Length > 0)
                    {
                        members.statics[group.Key] = stat;
                    }
                }
                memberCache[type] = members;
            }
            return members;
        }

        static bool IsStatic(MemberInfo m)
        {
            switch (m.MemberType)
            {
                case MemberTypes.Field: return ((FieldInfo)m).IsStatic;
                case MemberTypes.Method: return ((MethodInfo)m).IsStatic;
                case MemberTypes.Property:
                    MethodInfo acc = ((PropertyInfo)m).GetGetMethod() ?? ((PropertyInfo)m).GetSetMethod();
                    return acc != null && acc.IsStatic;
                case MemberTypes.NestedType: return true;
                default: return false;
            }
        }

        /// <summary>obj[k] for members no wrap registered: fields, properties, methods, indexers.</summary>
        int ReflectionGet(IntPtr L)
        {
            KLua s = State(L);
            object obj = FastGetCSObj(L, 1);
            if (obj == null)
            {
                s.PushNil();
                return 1;
            }
            Type type = obj.GetType();
            if (s.Type(2) == LuaType.String)
            {
                string name = s.ToString(2, false);
                MemberInfo[] members;
                if (Members(type).instance.TryGetValue(name, out members))
                {
                    return PushMember(L, type, name, members, obj);
                }
            }
            return IndexGet(L, obj);
        }

        int IndexGet(IntPtr L, object obj)
        {
            KLua s = State(L);
            if (obj is Array && s.Type(2) == LuaType.Number)
            {
                Array array = (Array)obj;
                Push(L, array.GetValue((int)s.ToNumber(2)));
                return 1;
            }
            if (obj is IList && s.Type(2) == LuaType.Number)
            {
                Push(L, ((IList)obj)[(int)s.ToNumber(2)]);
                return 1;
            }
            if (obj is IDictionary)
            {
                Type keyType = obj.GetType().IsGenericType ? obj.GetType().GetGenericArguments()[0] : typeof(object);
                object key = ToValue(L, 2, keyType);
                IDictionary dict = (IDictionary)obj;
                Push(L, key != null && dict.Contains(key) ? dict[key] : null);
                return 1;
            }
            s.PushNil();
            return 1;
        }

        int PushMember(IntPtr L, Type type, string name, MemberInfo[] members, object obj)
        {
            MemberInfo m = members[0];
            switch (m.MemberType)
            {
                case MemberTypes.Field:
                    Push(L, ((FieldInfo)m).GetValue(obj));
                    return 1;
                case MemberTypes.Property:
                    PropertyInfo prop = members.OfType<PropertyInfo>().FirstOrDefault(p => p.GetIndexParameters().Length == 0);
                    if (prop != null && prop.CanRead)
                    {
                        Push(L, prop.GetValue(obj, null));
                        return 1;
                    }
                    break;
                case MemberTypes.Method:
                    PushMethodGroup(L, type, name, obj == null, members);
                    return 1;
                case MemberTypes.NestedType:
                    PushClass(State(L), (Type)m);
                    return 1;
            }
            State(L).PushNil();
            return 1;
        }

        /// <summary>One Lua function per type and method name, choosing the overload per call.</summary>
        void PushMethodGroup(IntPtr L, Type type, string name, bool isStatic, MemberInfo[] members)
        {
            KLua s = State(L);
            TypeMembers cache = Members(type);
            string key = (isStatic ? "static:" : "") + name;
            int reference;
            if (!cache.methodRefs.TryGetValue(key, out reference))
            {
                MethodBase[] methods = members.OfType<MethodInfo>().Where(mi => !mi.IsGenericMethodDefinition)
                    .OrderBy(mi => mi.GetParameters().Length).ToArray<MethodBase>();
                string title = type.FullName + "." + name;
                LuaCSFunction f = isStatic
                    ? (LuaCSFunction)(l => CallMethods(l, methods, null, 1, title))
                    : l => CallMethods(l, methods, FastGetCSObj(l, 1), 2, title);
                PushCSFunction(L, f);
                reference = s.Ref(LuaRegistry.Index);
                cache.methodRefs[key] = reference;
            }
            s.RawGetInteger(RegistryIndex, reference);
        }

        int ReflectionSet(IntPtr L)
        {
            KLua s = State(L);
            object obj = FastGetCSObj(L, 1);
            if (obj == null)
            {
                // In this stub, luaL_error only records the message and returns 0, so this return
                // is what ends the setter and the error is raised after it; Lua's own luaL_error
                // never returns.
                return LuaDLL.Lua.luaL_error(L, "attempt to set a member of a null C# object");
            }
            Type type = obj.GetType();
            if (s.Type(2) == LuaType.String)
            {
                string name = s.ToString(2, false);
                MemberInfo[] members;
                if (Members(type).instance.TryGetValue(name, out members) && SetMember(L, members, obj))
                {
                    return 0;
                }
            }
            if (obj is Array && s.Type(2) == LuaType.Number)
            {
                Array array = (Array)obj;
                array.SetValue(ToValue(L, 3, type.GetElementType()), (int)s.ToNumber(2));
                return 0;
            }
            if (obj is IList && s.Type(2) == LuaType.Number)
            {
                Type elem = type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                ((IList)obj)[(int)s.ToNumber(2)] = ToValue(L, 3, elem);
                return 0;
            }
            if (obj is IDictionary)
            {
                Type[] args = type.IsGenericType ? type.GetGenericArguments() : new[] { typeof(object), typeof(object) };
                ((IDictionary)obj)[ToValue(L, 2, args[0])] = ToValue(L, 3, args[1]);
                return 0;
            }
            return LuaDLL.Lua.luaL_error(L, "cannot set " + s.ToString(2, false) + " on " + type.FullName);
        }

        bool SetMember(IntPtr L, MemberInfo[] members, object obj)
        {
            MemberInfo m = members[0];
            if (m is FieldInfo)
            {
                FieldInfo field = (FieldInfo)m;
                field.SetValue(obj, ToValue(L, 3, field.FieldType));
                return true;
            }
            PropertyInfo prop = members.OfType<PropertyInfo>().FirstOrDefault(p => p.GetIndexParameters().Length == 0);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(obj, ToValue(L, 3, prop.PropertyType), null);
                return true;
            }
            return false;
        }

        Type ClassType(IntPtr L, int idx)
        {
            KLua s = State(L);
            s.PushString("UnderlyingSystemType");
            s.RawGet(idx);
            Type type = FastGetCSObj(L, -1) as Type;
            s.Pop(1);
            return type;
        }

        /// <summary>Cls[k]: static fields, properties, methods and nested types (cached on the class table).</summary>
        int ReflectionStaticGet(IntPtr L)
        {
            KLua s = State(L);
            Type type = ClassType(L, 1);
            MemberInfo[] members;
            if (type == null || s.Type(2) != LuaType.String || !Members(type).statics.TryGetValue(s.ToString(2, false), out members))
            {
                s.PushNil();
                return 1;
            }
            PushMember(L, type, s.ToString(2, false), members, null);
            if (members[0].MemberType == MemberTypes.Method || members[0].MemberType == MemberTypes.NestedType
                || (members[0] is FieldInfo && (((FieldInfo)members[0]).IsLiteral || ((FieldInfo)members[0]).IsInitOnly)))
            {
                s.PushCopy(2);
                s.PushCopy(-2);
                s.RawSet(1);
            }
            return 1;
        }

        int ReflectionStaticSet(IntPtr L)
        {
            KLua s = State(L);
            Type type = ClassType(L, 1);
            MemberInfo[] members;
            if (type != null && s.Type(2) == LuaType.String && Members(type).statics.TryGetValue(s.ToString(2, false), out members)
                && SetMember(L, members, null))
            {
                return 0;
            }
            return LuaDLL.Lua.luaL_error(L, "cannot set static " + s.ToString(2, false) + " on " + type);
        }

        /// <summary>Cls(...): a constructor chosen by the arguments; slot 1 is the class table.</summary>
        int ReflectionNew(IntPtr L)
        {
            KLua s = State(L);
            Type type = ClassType(L, 1);
            if (type == null)
            {
                return LuaDLL.Lua.luaL_error(L, "not a C# class");
            }
            if (type.IsValueType && s.GetTop() == 1)
            {
                Push(L, Activator.CreateInstance(type));
                return 1;
            }
            MethodBase[] ctors = type.GetConstructors().OrderBy(c => c.GetParameters().Length).ToArray<MethodBase>();
            return CallMethods(L, ctors, null, 2, type.FullName + " constructor");
        }

        /// <summary>
        /// Calls the first candidate whose parameters take the Lua arguments from slot first on;
        /// pushes the result, then any ref/out values.
        /// </summary>
        internal int CallMethods(IntPtr L, MethodBase[] candidates, object target, int first, string title)
        {
            KLua s = State(L);
            int top = s.GetTop();
            foreach (MethodBase m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                object[] args;
                if (!Match(L, ps, first, top, out args))
                {
                    continue;
                }
                object result;
                if (m is ConstructorInfo)
                {
                    result = ((ConstructorInfo)m).Invoke(args);
                }
                else
                {
                    if (!m.IsStatic && target == null)
                    {
                        return LuaDLL.Lua.luaL_error(L, "call " + title + " on a C# object (use ':')");
                    }
                    result = m.Invoke(m.IsStatic ? null : target, args);
                }
                int n = 0;
                if (!(m is MethodInfo) || ((MethodInfo)m).ReturnType != typeof(void))
                {
                    Push(L, result);
                    n++;
                }
                for (int i = 0; i < ps.Length; i++)
                {
                    if (ps[i].ParameterType.IsByRef)
                    {
                        Push(L, args[i]);
                        n++;
                    }
                }
                return n;
            }
            return LuaDLL.Lua.luaL_error(L, "invalid arguments to " + title + "!");
        }

        bool Match(IntPtr L, ParameterInfo[] ps, int first, int top, out object[] args)
        {
            args = new object[ps.Length];
            int idx = first;
            for (int i = 0; i < ps.Length; i++)
            {
                ParameterInfo p = ps[i];
                Type pt = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                if (p.IsOut && p.ParameterType.IsByRef)
                {
                    args[i] = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                    continue;
                }
                if (i == ps.Length - 1 && pt.IsArray && p.IsDefined(typeof(ParamArrayAttribute), false)
                    && !(idx == top && Assignable(L, idx, pt) && State(L).Type(idx) != LuaType.Nil))
                {
                    Type elem = pt.GetElementType();
                    Array rest = Array.CreateInstance(elem, Math.Max(0, top - idx + 1));
                    for (int j = idx; j <= top; j++)
                    {
                        if (!Assignable(L, j, elem))
                        {
                            return false;
                        }
                        rest.SetValue(ToValue(L, j, elem), j - idx);
                    }
                    args[i] = rest;
                    idx = top + 1;
                    continue;
                }
                if (idx > top)
                {
                    if (!p.IsOptional)
                    {
                        return false;
                    }
                    args[i] = p.DefaultValue is DBNull ? Type.Missing : p.DefaultValue;
                    continue;
                }
                if (!Assignable(L, idx, pt))
                {
                    return false;
                }
                args[i] = ToValue(L, idx, pt);
                idx++;
            }
            return idx > top;
        }
    }
}
