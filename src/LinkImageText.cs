using System;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Rich text with &lt;a href=...&gt; links; onHrefClick gets the href of a clicked link.</summary>
public class LinkImageText : Text
{
    [Serializable]
    public class HrefClickEvent : UnityEvent<string>
    {
    }

    public HrefClickEvent onHrefClick = new HrefClickEvent();
}
