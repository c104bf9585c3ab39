/*
 * Forwards drag events from the event system to a Lua function held in m_OnDrag, which Bind sets.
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
    public class UGUIDragLuaBehaviour : BaseLuaBehaviour, IDragHandler
    {

        Action<PointerEventData> m_OnDrag;

        public static UGUIDragLuaBehaviour Bind(GameObject go, Action<PointerEventData> actionDrag)
        {

            // An existing component is reused before a new one is added, so repeated calls
            // overwrite the single callback rather than stacking handlers.
            UGUIDragLuaBehaviour bh = go.GetComponent<UGUIDragLuaBehaviour>();
            if (bh == null)
            {
                bh = go.AddComponent<UGUIDragLuaBehaviour>();
            }

            if (bh != null)
            {
                bh.m_OnDrag = actionDrag;
            }

            return bh;
        }

        public void OnDrag(PointerEventData eventData)
        {
            m_OnDrag?.Invoke(eventData);
        }

    }
}
