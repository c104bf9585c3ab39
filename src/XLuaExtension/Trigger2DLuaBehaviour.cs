/*
 * Lua-scripted 2D trigger behaviour. Init copies trigger settings from a Trigger2D component on
 * the same GameObject, fetches InsideLua, InteractLua and Bind from the script environment, and
 * runs Bind. The four handlers each let at most one call per frame through, each tracked by its
 * own frame counter.
 */
using System;
using LuaFramework;
using UnityEngine;
using XLua;

namespace XLuaExtension
{
    [LuaCallCSharp]
    public class Trigger2DLuaBehaviour : BaseLuaBehaviour
    {
        Action<Collider2D, Trigger2D.Trigger2DLuaState, ColliderLuaState> insideLuaFunction;
        Action<Collider2D, Trigger2D.Trigger2DLuaState, ColliderLuaState> interactLuaFunction;
        private Action bindFunction;
        
        private int insideFrameCount = 0;
        private int enterInsideFrameCount = 0;
        private int interactFrameCount = 0;
        private int exitInsideFrameCount = 0;

        public override void Init()
        {
            var m = this.GetComponent<Trigger2D>();
            // Without a Trigger2D component, the inherited settings keep whatever values they
            // already had.
            if (m != null)
            {
                interactable = m.interactable;
                inside = m.inside;
                enterInside = m.enterInside;
                interact = m.interact;
                exitInside = m.exitInside;
            }
            // With no script environment nothing is fetched, so the Bind call below does nothing
            // unless an earlier Init stored a function.
            if (scrtipEnv != null)
            {
                insideLuaFunction = scrtipEnv.Get<Action<Collider2D, Trigger2D.Trigger2DLuaState, ColliderLuaState>>("InsideLua");
                interactLuaFunction = scrtipEnv.Get<Action<Collider2D, Trigger2D.Trigger2DLuaState, ColliderLuaState>>("InteractLua");
                bindFunction = scrtipEnv.Get<Action>("Bind");                
            }

            bindFunction?.Invoke();
        }

        void Inside(Collider2D other, Trigger2D.Trigger2DLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            // Per-frame guard: if this is called twice in the same frame, for example for two
            // colliders, only the first call reaches InsideLua.
            if (insideFrameCount == Time.frameCount)
            {
                return;
            }
            
            insideFrameCount = Time.frameCount;
            
            // The delegate is null when the environment has no InsideLua or was null, and the call
            // is then skipped.
            insideLuaFunction?.Invoke(other, triggerLuaState, colliderLuaState);
        }
        void EnterInside(Collider2D other, Trigger2D.Trigger2DLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            if (enterInsideFrameCount == Time.frameCount)
            {
                return;
            }
            
            enterInsideFrameCount = Time.frameCount;
        }
        
        void Interact(Collider2D other, Trigger2D.Trigger2DLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            // Same once-per-frame rule for interaction, tracked separately so an Inside call in
            // the same frame does not block it.
            if (interactFrameCount == Time.frameCount)
            {
                return;
            }
            
            interactFrameCount = Time.frameCount;
            
            interactLuaFunction?.Invoke(other, triggerLuaState, colliderLuaState);
        }
        
        void ExitInside(Collider2D other, Trigger2D.Trigger2DLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            if (exitInsideFrameCount == Time.frameCount)
            {
                return;
            }
            
            exitInsideFrameCount = Time.frameCount;
        }
    }
}
