/*
 * Property attributes for inspector popups; the sorting-layer variant passes no choices, so its
 * list is empty.
 */
using UnityEngine;

public class PopupAttribute : PropertyAttribute {
    public object[] list;
    public PopupAttribute(params object[] list) {
        this.list = list;
    }
}

public class SortingLayerAttribute : PopupAttribute {
    public SortingLayerAttribute() : base() { } 
}
