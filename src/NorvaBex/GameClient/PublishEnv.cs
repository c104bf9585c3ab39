namespace NorvaBex.GameClient
{
    /// <summary>The environment a build is published to; it picks the resource server.</summary>
    public enum PublishEnv
    {
        /// <summary>Live servers.</summary>
        ONLINE = 0,
        /// <summary>Store review build, on the live servers.</summary>
        CHECK = 1,
        /// <summary>Developers' local network (test build).</summary>
        LAN = 2,
        /// <summary>QA over the internet.</summary>
        WAN = 3,
    }
}
