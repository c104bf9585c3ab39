namespace NorvaBex.GameClient
{
    /// <summary>
    /// The running game's shared parts: asset paths and sources, the asset loader, the bundle
    /// manager and the Lua host. App fills Game during start-up.
    /// </summary>
    public class Context
    {
        public static readonly Context Game = new Context();

        public AssetConfig Config { get; set; }
        public AssetLoader Loader { get; set; }
        public BundleManager BundleMgr { get; set; }
        public XLuaMain LuaClient { get; set; }
    }
}
