/*
 * Describes one asset bundle for the bundle manager: its type, load state, name, parent bundle,
 * the asset names it includes, its child bundle names and its size.
 */
namespace BundleManager
{
    using System.Collections.Generic;

    public class BundleData
    {
        public BundleType type;                     // bundle类型
        /// <summary>
        /// Defaults to UnloadOnUnloadAsset unless set otherwise.
        /// </summary>
        public BundleLoadState loadState = BundleLoadState.UnloadOnUnloadAsset;  // bundle加载状态
        public string name = string.Empty;          // bundle名称
        public string parent = string.Empty;        // bundle父亲
        public List<string> includs = new List<string>(); // 包含的资源
        public List<string> children = new List<string>(); // 包含的bundle
        public int size;                            // bundle大小
    }
}
