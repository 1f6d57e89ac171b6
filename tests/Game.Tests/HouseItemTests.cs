/*
 * Checks that HouseItem shows exactly one of the four children under its parent transform, and
 * that the choice varies between houses. Ten houses are built with the parent field set through
 * TestScene.Set. One 0.05 s frame then lets each house pick.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HouseItemTests
{
    [Fact]
    public void KeepsExactlyOneRandomChildShown()
    {
        Engine.Reset();
        var houses = new List<Transform>();
        for (int h = 0; h < 10; h++)
            TestScene.Build("house", go =>
            {
                var models = new GameObject("models").transform;
                models.SetParent(go.transform);
                for (int i = 0; i < 4; i++) new GameObject("model" + i).transform.SetParent(models);
                TestScene.Set(go.AddComponent<HouseItem>(), "parent", models);
                houses.Add(models);
            });
        Engine.Step(0.05f);

        var picked = new HashSet<int>();
        foreach (var models in houses)
        {
            var shown = Enumerable.Range(0, 4).Where(i => models.GetChild(i).gameObject.activeSelf).ToList();
            Assert.Single(shown);
            picked.Add(shown[0]);
        }
        // The choice is random. A run in which all ten houses pick the same index fails this
        // check.
        Assert.True(picked.Count > 1);
    }
}
