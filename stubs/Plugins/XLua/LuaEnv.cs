// Stands in for xLua's LuaEnv: one Lua 5.4 state (KeraLua) with CS.* access, require loaders and the wraps.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;
using KLua = KeraLua.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua
{
    public class LuaEnv : IDisposable
    {
        /// <summary>Gives the bytes of a Lua file for a require name (or null); may rewrite filepath for the chunk name.</summary>
        public delegate byte[] CustomLoader(ref string filepath);

        const string RegisterClassName = "XLua.CSObjectWrap.XLua_Gen_Initer_Register__";

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        // Helpers the C# side calls; errors from C# functions come back as (ERR, message).
        const string BootChunk = @"
local H = {}
local ERR = {}
local select, error, rawset, setmetatable, type = select, error, rawset, setmetatable, type
H.ERR = ERR
local function check(...)
    if (...) == ERR then error((select(2, ...)), 0) end
    return ...
end
function H.wrap(f)
    return function(...) return check(f(...)) end
end
H.cache = setmetatable({}, { __mode = 'v' })
function H.get(t, k) return t[k] end
function H.set(t, k, v) t[k] = v end
function H.objmeta(meta, methods, getters, setters, csindexer, csnewindexer, fget, fset, common)
    for k, v in pairs(common) do meta[k] = v end
    meta.__index = function(obj, k)
        local m = methods[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g ~= nil then return g(obj) end
        if csindexer ~= nil then
            local ok, v = csindexer(obj, k)
            if ok then return v end
        end
        return fget(obj, k)
    end
    meta.__newindex = function(obj, k, v)
        local s = setters[k]
        if s ~= nil then s(obj, v) return end
        if csnewindexer ~= nil and csnewindexer(obj, k, v) then return end
        fset(obj, k, v)
    end
end
function H.classmeta(cls, clsmeta, getters, setters, creator, fget, fset)
    clsmeta.__index = function(t, k)
        local g = getters[k]
        if g ~= nil then return g() end
        return fget(t, k)
    end
    clsmeta.__newindex = function(t, k, v)
        local s = setters[k]
        if s ~= nil then s(v) return end
        fset(t, k, v)
    end
    clsmeta.__call = creator
    setmetatable(cls, clsmeta)
end
function H.init(import, buildin, loaders)
    local function ns(path)
        return setmetatable({}, { __index = function(t, k)
            if type(k) ~= 'string' then return nil end
            local full = path == '' and k or path .. '.' .. k
            local v = import(full)
            if v == true then v = ns(full) end
            if v ~= nil then rawset(t, k, v) end
            return v
        end })
    end
    CS = ns('')
    typeof = function(cls) return cls.UnderlyingSystemType end
    table.insert(package.searchers, 2, buildin)
    table.insert(package.searchers, 3, loaders)
end
return H
";

        internal ObjectTranslator translator;
        KLua state;
        readonly ConcurrentQueue<int> releaseQueue = new ConcurrentQueue<int>();
        readonly Dictionary<string, LuaCSFunction> buildin = new Dictionary<string, LuaCSFunction>();
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public LuaTable Global { get; private set; }

        public LuaEnv()
        {
            // Mono binds native calls when it compiles a method, so Start is compiled only after
            // the library is loaded.
            NativeLua.Preload();
            Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {
            state = new KLua(true);
            state.Encoding = Encoding.UTF8;
            translator = new ObjectTranslator(this, state.Handle);
            ObjectTranslatorPool.Instance.Add(state.Handle, translator);

            if (state.LoadString(BootChunk, "xlua_boot") != LuaStatus.OK)
            {
                throw new LuaException(state.ToString(-1, false));
            }
            translator.CallChecked(state, 0, 1);
            state.GetField(-1, "ERR");
            translator.errRef = state.Ref(LuaRegistry.Index);
            state.GetField(-1, "wrap");
            translator.wrapRef = state.Ref(LuaRegistry.Index);
            state.GetField(-1, "cache");
            translator.cacheRef = state.Ref(LuaRegistry.Index);
            state.GetField(-1, "get");
            translator.getRef = state.Ref(LuaRegistry.Index);
            state.GetField(-1, "set");
            translator.setRef = state.Ref(LuaRegistry.Index);
            state.PushCopy(-1);
            translator.helpersRef = state.Ref(LuaRegistry.Index);
            translator.InitShared();

            state.GetField(-1, "init");
            translator.PushCSFunction(state.Handle, ImportType);
            // require tries only the builtins and the custom loaders here; xLua's own LuaEnv also
            // adds searchers that look in Resources and in StreamingAssets.
            translator.PushCSFunction(state.Handle, BuildinSearcher);
            translator.PushCSFunction(state.Handle, LoaderSearcher);
            translator.CallChecked(state, 3, 0);
            state.Pop(1);

            state.PushGlobalTable();
            Global = new LuaTable(state, -1, this);
            state.Pop(1);

            RunRegisterClass();
            foreach (var initer in initers.ToArray())
            {
                initer(this, translator);
            }
        }

        /// <summary>Adds a function run on every LuaEnv as it starts (the generated register class adds its wraps here).</summary>
        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        /// <summary>
        /// The project's generated register class lives in another assembly: run its static
        /// initializer once, after loading the assemblies the program references.
        /// </summary>
        static void RunRegisterClass()
        {
            LoadReferencedAssemblies();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!scannedForRegister.Add(assembly))
                {
                    continue;
                }
                Type type = assembly.GetType(RegisterClassName, false);
                if (type != null)
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
            }
        }

        static readonly HashSet<Assembly> scannedForRegister = new HashSet<Assembly>();
        static readonly HashSet<string> referencesLoaded = new HashSet<string>();

        /// <summary>CS.* can reach any type of the program, also from assemblies not loaded yet.</summary>
        static void LoadReferencedAssemblies()
        {
            bool added = true;
            while (added)
            {
                added = false;
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (assembly.GlobalAssemblyCache || assembly.IsDynamic || !referencesLoaded.Add(assembly.FullName))
                    {
                        continue;
                    }
                    foreach (AssemblyName name in assembly.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(name);
                            added = true;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>require(name) first looks here: initer pushes the module.</summary>
        public void AddBuildin(string name, LuaCSFunction initer)
        {
            buildin[name] = initer;
        }

        /// <summary>require(name) then tries these loaders, in the order added.</summary>
        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            return DoString(Encoding.UTF8.GetBytes(chunk), chunkName, env);
        }

        /// <summary>Runs a chunk; a syntax or run-time error throws LuaException with Lua's message.</summary>
        public object[] DoString(byte[] chunk, string chunkName = "chunk", LuaTable env = null)
        {
            ReleaseQueued();
            int top = state.GetTop();
            if (state.LoadBuffer(chunk, chunkName) != LuaStatus.OK)
            {
                string msg = state.ToString(-1, false);
                state.SetTop(top);
                throw new LuaException(msg);
            }
            if (env != null)
            {
                env.Push(state);
                state.SetUpValue(-2, 1);
            }
            try
            {
                translator.CallChecked(state, 0, -1);
                object[] results = new object[state.GetTop() - top];
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = translator.GetObject(state.Handle, top + 1 + i, typeof(object));
                }
                return results;
            }
            finally
            {
                state.SetTop(top);
            }
        }

        /// <summary>Frees the Lua references of C# handles that were collected; runs a GC step.</summary>
        public void Tick()
        {
            translator.PruneDelegates();
            ReleaseQueued();
            state.GarbageCollector(LuaGC.Step, 0);
        }

        internal void ReleaseReference(int reference, bool now)
        {
            if (now && translator != null)
            {
                state.Unref(LuaRegistry.Index, reference);
            }
            else
            {
                releaseQueue.Enqueue(reference);
            }
        }

        void ReleaseQueued()
        {
            int reference;
            while (translator != null && releaseQueue.TryDequeue(out reference))
            {
                state.Unref(LuaRegistry.Index, reference);
            }
        }

        public void Dispose()
        {
            // Disposes without checking for delegates still bridged to Lua functions, unlike
            // xLua's Dispose, which throws InvalidOperationException while such callbacks are
            // alive.
            if (translator == null)
            {
                return;
            }
            IntPtr L = state.Handle;
            translator.closing = true;
            translator = null;
            state.Close();
            ObjectTranslatorPool.Instance.Remove(L);
        }

        // ---- C# functions behind the boot helpers ----

        static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

        /// <summary>
        /// CS.a.b.c: the class table of type a.b.c, else true (a.b.c is taken as a namespace and
        /// gives a table for the names below it).
        /// </summary>
        int ImportType(IntPtr L)
        {
            KLua s = translator.State(L);
            string name = s.ToString(1, false);
            Type type = FindType(name);
            if (type != null)
            {
                translator.PushClass(s, type);
            }
            else
            {
                s.PushBoolean(true);
            }
            return 1;
        }

        static Type FindType(string name)
        {
            Type found;
            if (!typesByName.TryGetValue(name, out found))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    found = assembly.GetType(name, false);
                    if (found != null)
                    {
                        typesByName[name] = found;
                        break;
                    }
                }
            }
            return found;
        }

        int BuildinSearcher(IntPtr L)
        {
            KLua s = translator.State(L);
            string name = s.ToString(1, false);
            LuaCSFunction initer;
            if (name != null && buildin.TryGetValue(name, out initer))
            {
                translator.PushCSFunction(L, initer);
                return 1;
            }
            s.PushString("\n\tno builtin '" + name + "'");
            return 1;
        }

        int LoaderSearcher(IntPtr L)
        {
            KLua s = translator.State(L);
            string name = s.ToString(1, false);
            foreach (CustomLoader loader in loaders)
            {
                string filepath = name;
                byte[] bytes = loader(ref filepath);
                if (bytes == null)
                {
                    continue;
                }
                if (s.LoadBuffer(bytes, "@" + filepath) != LuaStatus.OK)
                {
                    return LuaDLL.Lua.luaL_error(L, "error loading module '" + name + "' from file '" + filepath + "':\n\t" + s.ToString(-1, false));
                }
                s.PushString(filepath);
                return 2;
            }
            s.PushString("\n\tno custom loader file '" + name + "'");
            return 1;
        }
    }
}
