using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UnityAutoLockUtil : MB_Singleton<UnityAutoLockUtil>

{
    [SerializeField] private bool openAutoLock;

    private void Awake()
    {
        SetInstance(this, false);
    }

    /// <summary>
    /// This is true only in Test or QA builds with openAutoLock ticked in the inspector.
    /// </summary>
    public bool getOpenAuoLock()
    {
        return (SDKManager.Instance().IsTest || SDKManager.Instance().IsQA) && openAutoLock;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
