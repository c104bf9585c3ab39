/*
 * Applies a sorting layer name and order to this object's renderers, or to all of its children
 * (inactive ones included) when recursive is set. Awake first adopts the name of the renderer
 * already here, replacing the serialized name, and then applies both values. Setting either
 * property or calling Refresh applies both again, and OnValidate does so on inspector edits.
 */
using System;
using UnityEngine;


public class SortingLayerSetter : MonoBehaviour
{
    [SerializeField, SortingLayer] private string _layerName = "Default"; // Use our custom property drawer for Sorting Layer.
    [SerializeField, Range(-20000, 30000)] private int _orderInLayer;
    public bool recursive = false;

    protected virtual void Awake()
    {
        var sr = transform.GetComponent<Renderer>();
        if (sr != null)
        {
            // Only the name comes from the renderer; the serialized order is still the one
            // applied.
            _layerName = sr.sortingLayerName;
        }
        _SetLayer(LayerName, OrderInLayer);
    }

    protected virtual void OnValidate()
    {
        _SetLayer(LayerName, OrderInLayer);
    }

    private void _SetLayer(string layerName, int orderInLayer)
    {
        Renderer[] renderers;
        if (recursive)
        {
            renderers = transform.GetComponentsInChildren<Renderer>(true);
        }
        else
        {
            renderers = transform.GetComponents<Renderer>();
        }

        foreach (var renderer in renderers)
        {
            renderer.sortingLayerName = layerName;
            renderer.sortingOrder = orderInLayer;
        }
    }

    public virtual string LayerName
    {
        get { return _layerName; }
        set
        {
            _layerName = value;
            _SetLayer(LayerName, OrderInLayer);
        }
    }

    public virtual int OrderInLayer
    {
        get { return _orderInLayer; }
        set
        {
            _orderInLayer = value;
            _SetLayer(LayerName, OrderInLayer);
        }
    }

    public void Refresh()
    {
        _SetLayer(LayerName, OrderInLayer);
    }
}
