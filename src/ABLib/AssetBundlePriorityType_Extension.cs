namespace BridaFen.ABLib
{
    /// <summary>
    /// The scores a priority type adds to a resource: a load priority (higher loads sooner) and a
    /// download salience (higher downloads sooner; from Medium up the download may take the
    /// service's reserved lanes, whose threshold is 100 by default).
    /// </summary>
    public static class AssetBundlePriorityType_Extension
    {
        public static int GetLoadPriority(this AssetBundlePriorityType self)
        {
            return (int)self;
        }

        public static uint GetDownloadSalience(this AssetBundlePriorityType self)
        {
            switch (self)
            {
                case AssetBundlePriorityType.Low:
                    return 10;
                case AssetBundlePriorityType.Medium:
                    return 100;
                case AssetBundlePriorityType.High:
                    return 1000;
                case AssetBundlePriorityType.Foreground:
                    return 10000;
                default:
                    return 1;
            }
        }
    }
}
