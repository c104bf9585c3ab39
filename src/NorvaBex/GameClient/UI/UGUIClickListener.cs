using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace NorvaBex.GameClient.UI
{
    /// <summary>
    /// Click listener added to a UI object on demand: Get returns the object's listener (adding it
    /// once), and onClick receives the pointer data of each click.
    /// </summary>
    public class UGUIClickListener : MonoBehaviour, IPointerClickHandler
    {
        public Action<PointerEventData> onClick;

        public static UGUIClickListener Get(GameObject go)
        {
            UGUIClickListener listener = go.GetComponent<UGUIClickListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UGUIClickListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onClick != null)
            {
                onClick(eventData);
            }
        }
    }
}
