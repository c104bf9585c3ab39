/*
 * Forwards pointer clicks from the event system to a Lua function. Bind attaches or reuses the
 * component and sets its callback; Init reads OnClick from the script environment and binds it to
 * its own GameObject.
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
    public class UGUIClickLuaBehaviour : BaseLuaBehaviour, IPointerClickHandler
    {
        Action<PointerEventData> mOnClick;

        public override void Init()
        {
            if (scrtipEnv != null)
            {
                mOnClick = scrtipEnv.Get<Action<PointerEventData>>("OnClick");
                
                UGUIClickLuaBehaviour.Bind(this.gameObject, mOnClick);
            }
        }

        public static UGUIClickLuaBehaviour Bind(GameObject go, Action<PointerEventData> action)
        {

            // Reusing an existing component keeps Bind to one per GameObject; a later Bind
            // replaces the callback, and a null action clears it.
            UGUIClickLuaBehaviour bh = go.GetComponent<UGUIClickLuaBehaviour>();
            if (bh == null)
            {
                bh = go.AddComponent<UGUIClickLuaBehaviour>();
            }

            if (bh != null)
            {
                bh.mOnClick = action;
            }
            
            return bh;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            mOnClick?.Invoke(eventData);
        }
    }
}
