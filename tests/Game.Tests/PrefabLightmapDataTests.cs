/*
 * Builds a house object with a PrefabLightmapData component and fills its private fields by
 * reflection. The fields are the renderer entries, made from the private nested RendererInfo type,
 * and the prefab's lightmap and near-map textures. It then reads the scene's
 * LightmapSettings.lightmaps and the renderers' lightmap index and scale-offset. The first test
 * shows the prefab's maps merged into the scene list without duplicates and renderers pointed at
 * the merged entries. The second shows a prefab with no entries leaving the scene list untouched.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PrefabLightmapDataTests
{
    static object Info(Renderer renderer, int index, Vector4 scaleOffset)
    {
        // RendererInfo is not public, so it is found with NonPublic binding flags and its fields
        // are set by name.
        var info = Activator.CreateInstance(typeof(PrefabLightmapData).GetNestedType("RendererInfo", BindingFlags.NonPublic));
        TestScene.Set(info, "renderer", renderer);
        TestScene.Set(info, "lightmapIndex", index);
        TestScene.Set(info, "lightmapOffsetScale", scaleOffset);
        return info;
    }

    static GameObject Prefab(Texture2D[] maps, Texture2D[] near, Func<GameObject, object[]> infos)
    {
        return TestScene.Build("house", go =>
        {
            var data = go.AddComponent<PrefabLightmapData>();
            var entries = infos(go);
            // Builds an array whose element type is RendererInfo and copies the entries into it.
            var rendererInfos = Array.CreateInstance(typeof(PrefabLightmapData).GetNestedType("RendererInfo", BindingFlags.NonPublic), entries.Length);
            for (int i = 0; i < entries.Length; i++) rendererInfos.SetValue(entries[i], i);
            TestScene.Set(data, "rendererInfos", rendererInfos);
            TestScene.Set(data, "localLightmaps", maps);
            TestScene.Set(data, "localLightmapsNear", near);
        });
    }

    static Renderer Part(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<Renderer>();
    }

    [Fact]
    public void MergesPrefabLightmapsIntoTheSceneListAndRepointsRenderers()
    {
        Engine.Reset();
        Texture2D shared = new Texture2D(4, 4), own = new Texture2D(4, 4), ownNear = new Texture2D(4, 4);
        // The scene list starts with the shared texture alone, at index 0.
        LightmapSettings.lightmaps = new[] { new LightmapData { lightmapColor = shared } };
        Renderer wall = null, roof = null, sign = null;
        // The near maps pair by position with the maps: a fresh texture with shared, ownNear with
        // own.
        var house = Prefab(new[] { shared, own }, new[] { new Texture2D(4, 4), ownNear }, go => new[]
        {
            Info(wall = Part(go, "wall"), 1, new Vector4(1, 2, 3, 4)),
            Info(roof = Part(go, "roof"), 0, new Vector4(0.5f, 0.5f, 0, 0)),
            Info(sign = Part(go, "sign"), 0xFFFE, new Vector4(1, 1, 0, 0)),
        });

        var maps = LightmapSettings.lightmaps;
        // Shared was already in the list, so only own is added, giving two entries, and it keeps
        // ownNear as its direction map.
        Assert.Equal(2, maps.Length);
        Assert.Same(own, maps[1].lightmapColor);
        Assert.Same(ownNear, maps[1].lightmapDir);
        // Index 1 in the prefab is own, which is also index 1 in the merged list. Roof's 0
        // likewise stays 0.
        Assert.Equal(1, wall.lightmapIndex);
        Assert.Equal(new Vector4(1, 2, 3, 4), wall.lightmapScaleOffset);
        Assert.Equal(0, roof.lightmapIndex);
        // The sign's index is kept as given.
        Assert.Equal(0xFFFE, sign.lightmapIndex);

        // A second copy finds its maps already in the list and points its own renderers at them.
        var copy = UnityEngine.Object.Instantiate(house);
        Assert.Equal(2, LightmapSettings.lightmaps.Length);
        // Child 0 is the wall, the first part created.
        Assert.Equal(1, copy.transform.GetChild(0).GetComponent<Renderer>().lightmapIndex);
    }

    [Fact]
    public void WithoutRendererInfosTheSceneListIsLeftAlone()
    {
        Engine.Reset();
        var scene = new[] { new LightmapData { lightmapColor = new Texture2D(4, 4) } };
        LightmapSettings.lightmaps = scene;
        Prefab(new[] { new Texture2D(4, 4) }, new Texture2D[0], go => new object[0]);
        // With no renderer entries, the very same array is still in place.
        Assert.Same(scene, LightmapSettings.lightmaps);
    }
}
