/*
 * Holds the scene's layered canvas nodes, UI camera and blur component, and registers itself as
 * the shared MB_Singleton instance so static code such as AlertDialog can reach the blur.
 */
using NorvaBex.GameClient;
using UnityEngine;

public class CanvasGSRoot : MB_Singleton<CanvasGSRoot>
{

    [SerializeField] public CanvasNode BGUIRoot;
    [SerializeField] public CanvasNode BottomUIRoot;
    [SerializeField] public CanvasNode PopUIRoot;
    [SerializeField] public CanvasNode DialogUIRoot;
    [SerializeField] public CanvasNode TopUIRoot;
    [SerializeField] public Camera UICamera;
    [SerializeField] public GaussianBlur gaussianBlur;

    void Awake()
    {
        // Registers in Awake, so the instance is available to Start methods and any later calls.
        MB_Singleton<CanvasGSRoot>.SetInstance(this);
    }

    // Use this for initialization
    void Start()
    {

    }
}
