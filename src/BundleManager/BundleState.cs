/*
 * Per-bundle record: its ID, checksums of the raw and compressed file, version, size, release
 * policy and storage location.
 */
namespace BundleManager
{
    public class BundleState
    {
        public string bundleID = string.Empty;    // bundle的ID
        public uint crc = 0;                // 文件的Hash值
        public uint compressCrc = 0;        // 压缩文件的Hash值
        public int version = -1;                     // 版本
        /// <summary>
        /// Starts at -1, which no real file size can be.
        /// </summary>
        public long size = -1L; // bundle的大小
        public BundleLoadState loadState = BundleLoadState.UnloadOnUnloadAsset;
        public BundleStorePos storePos = BundleStorePos.Building;
    }
}
