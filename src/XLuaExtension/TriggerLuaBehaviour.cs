/*
 * Lua-scripted 3D trigger behaviour. Init copies settings, including isStatic, from a Trigger
 * component on the same GameObject. It then takes InsideLua and Bind from the script environment
 * and runs Bind. Each handler uses its own frame counter so that only its first call in a frame
 * proceeds.
 */
using System;
using LuaFramework;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

namespace XLuaExtension
{
    [LuaCallCSharp]
    public class TriggerLuaBehaviour : BaseLuaBehaviour
    {
        Action<Collider, Trigger.TriggerLuaState, ColliderLuaState> insideLuaFunction;
        private Action bindFunction;
        
        private int insideFrameCount = 0;
        private int enterInsideFrameCount = 0;
        private int interactFrameCount = 0;
        private int exitInsideFrameCount = 0;

        /// <summary>
        /// isStatic stays true when Init finds no Trigger component; otherwise it is copied from
        /// that component.
        /// </summary>
        bool isStatic = true;
        
        public override void Init()
        {
            var m = this.GetComponent<Trigger>();
            if (m != null)
            {
                interactable = m.interactable;
                inside = m.inside;
                enterInside = m.enterInside;
                interact = m.interact;
                exitInside = m.exitInside;
                
                isStatic = m.isStatic;
            }
            // Without a script environment the delegates are not fetched, and bindFunction only
            // runs if an earlier Init set it.
            if (scrtipEnv != null)
            {
                insideLuaFunction = scrtipEnv.Get<Action<Collider, Trigger.TriggerLuaState, ColliderLuaState>>("InsideLua");
                bindFunction = scrtipEnv.Get<Action>("Bind");                
            }

            bindFunction?.Invoke();
        }

        void Inside(Collider other, Trigger.TriggerLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            // A second call in the same frame returns here, so InsideLua runs at most once per
            // frame however many colliders report in.
            if (insideFrameCount == Time.frameCount)
            {
                return;
            }
            
            insideFrameCount = Time.frameCount;
            
            // Skipped when the environment had no InsideLua function.
            insideLuaFunction?.Invoke(other, triggerLuaState, colliderLuaState);
        }
        void EnterInside(Collider other, Trigger.TriggerLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            if (enterInsideFrameCount == Time.frameCount)
            {
                return;
            }
            
            enterInsideFrameCount = Time.frameCount;
        }
        
        void Interact(Collider other, Trigger.TriggerLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            if (interactFrameCount == Time.frameCount)
            {
                return;
            }
            
            interactFrameCount = Time.frameCount;
        }
        
        void ExitInside(Collider other, Trigger.TriggerLuaState triggerLuaState, ColliderLuaState colliderLuaState)
        {
            if (exitInsideFrameCount == Time.frameCount)
            {
                return;
            }
            
            exitInsideFrameCount = Time.frameCount;
        }
    }
}
