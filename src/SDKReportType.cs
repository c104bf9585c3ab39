/// <summary>
/// Role events SDKManager.Report passes on to the channel SDK.
/// </summary>
public enum SDKReportType
{
    // A new role was created.
    CREATE,
    // An existing role logged in.
    LOGIN,
}
