namespace NorvaBex.GameClient
{
    /// <summary>Where the game's assets come from.</summary>
    public enum AssetSourceType
    {
        /// <summary>Loose files under Assets/ (no bundles, no hot update).</summary>
        EditorAssets = 0,
        /// <summary>Bundles, kept up to date from the resource server.</summary>
        UpdateAssetBundle = 1,
    }
}
