// Stands in for xLua's generated WrapPusher: Unity value types to and from Lua.
// They travel as userdata holding a copy (fields and operators by reflection); a table with
// the same field names ({x=,y=,z=}) is accepted too.
using System;
using UnityEngine;

namespace XLua
{
    public partial class ObjectTranslator
    {
        public void PushUnityEngineVector3(IntPtr L, Vector3 v)
        {
            Push(L, v);
        }

        public void PushUnityEngineQuaternion(IntPtr L, Quaternion q)
        {
            Push(L, q);
        }

        public void PushUnityEngineColor(IntPtr L, Color c)
        {
            Push(L, c);
        }

        public void PushUnityEngineBounds(IntPtr L, Bounds b)
        {
            Push(L, b);
        }

        /// <summary>Writes q back into the Lua value at idx (a ref argument).</summary>
        public void UpdateUnityEngineQuaternion(IntPtr L, int idx, Quaternion q)
        {
            if (ReplaceObject(L, idx, q))
            {
                return;
            }
            var s = State(L);
            if (s.Type(idx) == KeraLua.LuaType.Table)
            {
                idx = s.AbsIndex(idx);
                s.PushString("x");
                s.PushNumber(q.x);
                s.RawSet(idx);
                s.PushString("y");
                s.PushNumber(q.y);
                s.RawSet(idx);
                s.PushString("z");
                s.PushNumber(q.z);
                s.RawSet(idx);
                s.PushString("w");
                s.PushNumber(q.w);
                s.RawSet(idx);
            }
        }

        public void Get(IntPtr L, int idx, out Vector3 v)
        {
            v = (Vector3)ToValue(L, idx, typeof(Vector3));
        }

        public void Get(IntPtr L, int idx, out Quaternion q)
        {
            q = (Quaternion)ToValue(L, idx, typeof(Quaternion));
        }

        public void Get(IntPtr L, int idx, out Color c)
        {
            c = (Color)ToValue(L, idx, typeof(Color));
        }

        public void Get(IntPtr L, int idx, out Bounds b)
        {
            b = (Bounds)ToValue(L, idx, typeof(Bounds));
        }
    }
}
