/*
 * Holds the top canvas's layered nodes, UI camera and raw image, and registers itself as the
 * shared instance; AlertDialog finds its dialog under TopUIRoot.
 */
using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.UI;

public class CanvasTopRoot : MB_Singleton<CanvasTopRoot>
{
    [SerializeField] public CanvasNode UIRoot;
    [SerializeField] public CanvasNode BGUIRoot;
    [SerializeField] public CanvasNode BottomUIRoot;
    [SerializeField] public CanvasNode PopUIRoot;
    [SerializeField] public CanvasNode DialogUIRoot;
    [SerializeField] public CanvasNode TopUIRoot;
    [SerializeField] public Camera UICamera;
    [SerializeField] public RawImage m_RawImage;

    void Awake()
    {
        // Must run before AlertDialog's first Init, which reads TopUIRoot through this instance.
        MB_Singleton<CanvasTopRoot>.SetInstance(this);
    }
}
