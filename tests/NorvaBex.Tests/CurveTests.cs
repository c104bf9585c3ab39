/*
 * Drives a BGCurve path through the xLua wraps. C# adds the curve, math, cursor and rotation
 * components, and Lua adds three points. Lua then reads back the length, a position and tangent by
 * distance, the cursor's section and a rotation.
 */
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using UnityEngine;
using XLua;
using Xunit;

namespace NorvaBex.Tests
{
    [Collection("Engine")]
    public class CurveTests
    {
        [Fact]
        public void LuaBuildsAPathAndReadsItsMathCursorAndRotationThroughTheWraps()
        {
            EngineLoop.Reset();
            var path = new GameObject("path");
            path.AddComponent<BGCurve>();
            path.AddComponent<BGCcMath>();
            path.AddComponent<BGCcCursor>().Distance = 15;
            path.AddComponent<BGCcCursorObjectRotate>();
            using (var env = new LuaEnv())
            {
                env.Global.Set("curve", path.GetComponent<BGCurve>());
                env.Global.Set("math", path.GetComponent<BGCcMath>());
                env.Global.Set("rotate", path.GetComponent<BGCcCursorObjectRotate>());
                // The points (0,0,0), (10,0,0) and (10,0,10) make two straight 10-unit sections,
                // so the length is 20. Distance 12.5 lies 2.5 into the second section, which runs
                // along +z. The cursor at 15 sits halfway through the section from point 1 to
                // point 2, so t is 0.5.
                object[] r = env.DoString(@"
                    local Point = CS.BansheeGz.BGSpline.Curve.BGCurvePoint
                    local V3 = CS.UnityEngine.Vector3
                    curve:AddPoint(Point(curve, V3(0, 0, 0)))
                    curve:AddPoint(Point(curve, V3(10, 0, 0)))
                    curve:AddPoint(Point(curve, V3(10, 0, 10), Point.ControlTypeEnum.Absent))
                    local pos, tangent = math:CalcPositionAndTangentByDistance(12.5)
                    local t, from, to = rotate:GetT()
                    local ok, q = rotate:TryToCalculateRotation(CS.UnityEngine.Quaternion.identity)
                    return math:GetDistance(), pos.z, tangent.z, t, from, to, ok, q");
                Assert.Equal(20.0, (double)r[0], 3);
                Assert.Equal(2.5, (double)r[1], 3);
                Assert.Equal(1.0, (double)r[2], 3);
                Assert.Equal(0.5, (double)r[3], 3);
                // Lua integers come back as long, so the section ends are compared as 1L and 2L.
                Assert.Equal(new object[] { 1L, 2L, true }, new[] { r[4], r[5], r[6] });
                Assert.Equal(Vector3.forward, (Quaternion)r[7] * Vector3.forward);
            }
        }
    }
}
