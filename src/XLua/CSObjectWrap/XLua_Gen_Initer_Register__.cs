/*
 * Control runs from the static constructor, which hands Init to LuaEnv.AddIniter, on to Init and
 * then wrapInit0. Each line there pairs a type with its wrap's __Register through DelayWrapLoader.
 * Giving Lua another wrapped type means adding one such line, and a type left off this list gets
 * no loader from this class.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Registers the generated wraps with every LuaEnv as it starts; each wrap's __Register runs
    /// the first time Lua uses its type. The runtime runs this class's static initializer.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
        {
            // DelayWrapLoader only records the type-to-loader pair; no wrap code runs at this
            // point.
            translator.DelayWrapLoader(typeof(XLuaExtension.Timer.MB_Timer), XLuaExtensionTimerMB_TimerWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.Trigger2DLuaBehaviour), XLuaExtensionTrigger2DLuaBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.TriggerLuaBehaviour), XLuaExtensionTriggerLuaBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.UGUIClickLuaBehaviour), XLuaExtensionUGUIClickLuaBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.UGUIDragLuaBehaviour), XLuaExtensionUGUIDragLuaBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.UGUIPointerDownLuaBehaviour), XLuaExtensionUGUIPointerDownLuaBehaviourWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaExtension.UGUIPointerEnterLuaBehaviour), XLuaExtensionUGUIPointerEnterLuaBehaviourWrap.__Register);
            // This entry gives Lua access to SDKManager members such as Bind, Login and PayFish.
            translator.DelayWrapLoader(typeof(SDKManager), SDKManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(NorvaBex.GameClient.Fish.FishMgr), NorvaBexGameClientFishFishMgrWrap.__Register);
            translator.DelayWrapLoader(typeof(BansheeGz.BGSpline.Components.BGCcWithCursor), BansheeGzBGSplineComponentsBGCcWithCursorWrap.__Register);
            translator.DelayWrapLoader(typeof(BansheeGz.BGSpline.Components.BGCcCursorObjectRotate), BansheeGzBGSplineComponentsBGCcCursorObjectRotateWrap.__Register);
            translator.DelayWrapLoader(typeof(BansheeGz.BGSpline.Components.BGCcMath), BansheeGzBGSplineComponentsBGCcMathWrap.__Register);
            translator.DelayWrapLoader(typeof(BansheeGz.BGSpline.Curve.BGCurvePoint), BansheeGzBGSplineCurveBGCurvePointWrap.__Register);
        }

        static void Init(LuaEnv luaenv, ObjectTranslator translator)
        {
            wrapInit0(luaenv, translator);
        }

        static XLua_Gen_Initer_Register__()
        {
            // Init reaches only the environments that run their initers after this call.
            XLua.LuaEnv.AddIniter(Init);
        }
    }
}
