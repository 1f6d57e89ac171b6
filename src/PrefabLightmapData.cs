/*
 * Puts this prefab's baked lightmaps into the scene's global lightmap list when the object wakes
 * and points each stored renderer at the right global entry. Each local lightmap is looked up in
 * the global list by its colour texture. Those not found are appended, and the new list is written
 * back once. A local-to-global index map then rewrites every renderer's lightmap index and
 * scale-offset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PrefabLightmapData : MonoBehaviour
{
    /// <summary>
    /// Per-renderer bake data; lightmapIndex is an index into localLightmaps, not into the global
    /// list.
    /// </summary>
    [Serializable]
    struct RendererInfo
    {
        public Renderer renderer;
        public int lightmapIndex;
        public Vector4 lightmapOffsetScale;
    }

    [SerializeField] RendererInfo[] rendererInfos;
    [SerializeField] Texture2D[] localLightmaps;
    [SerializeField] Texture2D[] localLightmapsNear;
    [SerializeField] UnityEngine.Object lightmapSnapshot;

    void Awake()
    {
        ApplyRendererInfo();
    }

    void ApplyRendererInfo()
    {
        // With no renderers to fix up, the global lightmaps are left untouched.
        if (rendererInfos.Length == 0)
            return;

        var lightmaps = LightmapSettings.lightmaps;
        // Created only when a local lightmap is missing from the global list, as a copy of that
        // list, so the global array is replaced only when something new is added.
        List<LightmapData> lightmapDatas = null;
        // Maps a local lightmap index to its index in the global list.
        var prefabMapping = new Dictionary<int, int>();

        for (int i = 0; i < localLightmaps.Length; i++)
        {
            var localLightMap = localLightmaps[i];
            // The near array is used only when it is not empty, and then it is read with the same
            // index as localLightmaps.
            var localLightMapNear = localLightmapsNear.Length == 0 ? null : localLightmapsNear[i];

            // Try to find corresponding lightmap array in global lightmaps
            var lightmapIndex = Array.FindIndex(lightmaps, (x) => { return x.lightmapColor == localLightMap; });

            if (lightmapIndex == -1)
            {
                // Unable to find corresponding lightmap array in global lightmaps
                var newLightmapData = new LightmapData();
                newLightmapData.lightmapColor = localLightMap;
                if (localLightMapNear)
                    newLightmapData.lightmapDir = localLightMapNear;

                if (lightmapDatas == null)
                {
                    lightmapDatas = new List<LightmapData>();
                    lightmapDatas.AddRange(lightmaps);
                }

                lightmapDatas.Add(newLightmapData);

                // Appended entries follow all existing ones: with 3 global lightmaps, the first
                // new one gets index 3.
                prefabMapping.Add(i, lightmapDatas.Count - 1);
            }
            else
            {
                // Found corresponding lightmap array in global lightmaps
                prefabMapping.Add(i, lightmapIndex);
            }
        }

        // Apply global lightmaps
        if (lightmapDatas != null)
        {
            LightmapSettings.lightmaps = lightmapDatas.ToArray();
        }

        // Update renderers to point to new new lightmap arrays and indexes
        for (int i = 0; i < rendererInfos.Length; i++)
        {
            var info = rendererInfos[i];
            if (info.renderer)
            {
                // This value is copied to the renderer unchanged and not looked up in the map.
                if (info.lightmapIndex == 0xFFFE)
                {
                    info.renderer.lightmapIndex = info.lightmapIndex;
                }
                else
                {
                    // Any other index must be a key of prefabMapping, so it has to be below
                    // localLightmaps.Length.
                    var newLightmapIndex = prefabMapping[info.lightmapIndex];
                    info.renderer.lightmapIndex = newLightmapIndex;
                }
                // The scale-offset is applied whichever index branch ran, for each renderer that
                // is still assigned.
                info.renderer.lightmapScaleOffset = info.lightmapOffsetScale;
            }
        }
    }
}
