using UnityEngine;

/// <summary>
/// Shows or hides the object a component sits on; a missing component is skipped.
/// </summary>
public static class ComponentExtension
{
    public static void SetActive(this Component component, bool active)
    {
        Utilss.SetActive(component, active);
    }
}
