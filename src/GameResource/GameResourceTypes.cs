/*
 * Resource types: two loading priority scales, a per-bundle flag record, and the ways to despawn a
 * pooled object.
 */
namespace GameResource
{
    public enum BackLoadingPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4,
    }

    /// <summary>
    /// A separate type from BundleManager.BundleState despite the shared name.
    /// </summary>
    public struct BundleState
    {
        public int bundleId;
        public bool export;
        public bool preload;
        public bool canunload;
    }

    public enum DespawnType
    {
        Destroy,
        Inactive,
        Invisible,
    }

    public enum LoadingPriority
    {
        Low,
        Normal,
        High,
    }
}
