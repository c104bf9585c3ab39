using System;
using System.Collections.Generic;
using System.Text;
using XLua;
using Xunit;

namespace NorvaBex.Tests
{
    public class LuaTests
    {
        [Fact]
        public void SyntaxErrorThrowsWithLuaMessage()
        {
            using (var env = new LuaEnv())
            {
                var e = Assert.Throws<LuaException>(() => env.DoString("x = = 1", "bad"));
                Assert.Contains("unexpected symbol", e.Message);
            }
        }

        [Fact]
        public void RequireTriesLoadersInOrder()
        {
            using (var env = new LuaEnv())
            {
                var tried = new List<string>();
                env.AddLoader((ref string path) => { tried.Add("a:" + path); return null; });
                env.AddLoader((ref string path) => { tried.Add("b:" + path); return Encoding.UTF8.GetBytes("return 'from b'"); });
                env.AddLoader((ref string path) => { tried.Add("c:" + path); return Encoding.UTF8.GetBytes("return 'from c'"); });
                Assert.Equal("from b", env.DoString("return require 'mod'")[0]);
                Assert.Equal(new[] { "a:mod", "b:mod" }, tried);
            }
        }
    }
}
