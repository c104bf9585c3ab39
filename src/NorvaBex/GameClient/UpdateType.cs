namespace NorvaBex.GameClient
{
    /// <summary>The platform whose resources are fetched; it names the platform folder on the resource server.</summary>
    public enum UpdateType
    {
        Android = 0,
    }
}
