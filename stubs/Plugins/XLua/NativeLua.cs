// Part of the xLua stand-in: makes KeraLua's native liblua54.so loadable under Mono when the test runner shadow-copies assemblies.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace XLua
{
    static class NativeLua
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static bool done;

        /// <summary>
        /// Mono looks for "lua54" beside the (possibly shadow-copied) KeraLua.dll; loading the
        /// copy from the build output first lets that lookup find it by its soname.
        /// </summary>
        internal static void Preload()
        {
            if (done || Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return;
            }
            done = true;
            foreach (string dir in Directories())
            {
                foreach (string candidate in new[] { "liblua54.so", Path.Combine(Environment.Is64BitProcess ? "x64" : "x86", "liblua54.so") })
                {
                    string path = Path.Combine(dir, candidate);
                    if (File.Exists(path))
                    {
                        try
                        {
                            if (dlopen(path, 2 | 0x100) != IntPtr.Zero)
                            {
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
            }
        }

        static string[] Directories()
        {
            string codeBase = null;
            try
            {
                codeBase = Path.GetDirectoryName(new Uri(typeof(NativeLua).Assembly.CodeBase).LocalPath);
            }
            catch (Exception)
            {
            }
            return new[] { codeBase, Path.GetDirectoryName(typeof(NativeLua).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory };
        }
    }
}
