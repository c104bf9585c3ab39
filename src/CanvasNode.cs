using UnityEngine;

/// <summary>A UI layer root under a canvas (background, bottom, pop-up, dialog, top).</summary>
public class CanvasNode : MonoBehaviour
{
    public RectTransform rectTransform
    {
        get { return transform as RectTransform; }
    }
}
