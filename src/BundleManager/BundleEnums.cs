/*
 * Enumerations for bundles: when a loaded bundle is released, where its file is stored, and what
 * kind of asset it holds.
 */
namespace BundleManager
{
    public enum BundleLoadState
    {
        Preload,
        NerverUnload,
        UnloadOnUnloadAsset,
        UnloadImmediately,
    }

    public enum BundleStorePos
    {
        StreamingAssets,
        PersistentDataPath,
        /// <summary>
        /// BundleState uses Building as its default store position.
        /// </summary>
        Building,
    }

    public enum BundleType
    {
        None,
        Script,
        Shader,
        Font,
        Texture,
        Material,
        Animation,
        Controller,
        FBX,
        TextAsset,
        Prefab,
        UnityMap,
    }
}
