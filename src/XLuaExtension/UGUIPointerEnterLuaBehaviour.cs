/*
 * Passes pointer-enter events from the event system to a Lua function that Bind stores in
 * m_OnPointerEnter.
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
    public class UGUIPointerEnterLuaBehaviour : BaseLuaBehaviour, IPointerEnterHandler
    {

        Action<PointerEventData> m_OnPointerEnter;

        public static UGUIPointerEnterLuaBehaviour Bind(GameObject go, Action<PointerEventData> actionPointerEnter)
        {

            // Reuses the component already on the GameObject when there is one, so the latest Bind
            // wins; a null action stops further callbacks.
            UGUIPointerEnterLuaBehaviour bh = go.GetComponent<UGUIPointerEnterLuaBehaviour>();
            if (bh == null)
            {
                bh = go.AddComponent<UGUIPointerEnterLuaBehaviour>();
            }

            if (bh != null)
            {
                bh.m_OnPointerEnter = actionPointerEnter;
            }

            return bh;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            m_OnPointerEnter?.Invoke(eventData);
        }

    }
}
