/*
 * Passes pointer-down events from the event system to the Lua function stored by Bind in
 * m_OnDrag's counterpart, m_OnPointerDown.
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
    public class UGUIPointerDownLuaBehaviour : BaseLuaBehaviour, IPointerDownHandler
    {
        Action<PointerEventData> m_OnPointerDown;

        public static UGUIPointerDownLuaBehaviour Bind(GameObject go, Action<PointerEventData> actionPointerDown)
        {

            // Looks for an existing component first, so each Bind on the same GameObject replaces
            // the stored function; passing null clears it.
            UGUIPointerDownLuaBehaviour bh = go.GetComponent<UGUIPointerDownLuaBehaviour>();
            if (bh == null)
            {
                bh = go.AddComponent<UGUIPointerDownLuaBehaviour>();
            }

            if (bh != null)
            {
                bh.m_OnPointerDown = actionPointerDown;
            }

            return bh;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            m_OnPointerDown?.Invoke(eventData);
        }
    }
}
