/*
 * Tests CollectionFlyBinder, and ViewPoolManager on its own. The binder keeps one view per item of
 * a bound list or dictionary in a container and flies each view to the slot transform at the
 * item's index. Views fly either one after another or all at once, optionally through a layout
 * group and a view pool. The helpers build slots, a template with a DataContext and a 0.5 s
 * CollectionFlyItem, and binders placed under a panel whose DataContext holds the model.
 */
using System.Collections.Generic;
using System.Linq;
using Gravity.DataBinding;
using UnityEngine;
using Xunit;

public class CollectionFlyBinderTests
{
    /// <summary>
    /// Builds two slot transforms, at x0 and x0 + 10.
    /// </summary>
    static Transform[] Slots(float x0)
    {
        return new[] { x0, x0 + 10 }.Select(x =>
        {
            var slot = new GameObject("Slot").transform;
            slot.position = new Vector3(x, 0, 0);
            return slot;
        }).ToArray();
    }

    /// <summary>
    /// The binder is built as a child of the panel and its views go into the returned container, so
    /// tests count and read views there.
    /// </summary>
    static Transform AddBinder(GameObject panel, GameObject template, Transform[] slots, bool useQueue, bool usePool, string collectionPath = "Items", bool layout = false)
    {
        var container = new GameObject("Container").transform;
        TestScene.Build("Fly", go =>
        {
            var binder = go.AddComponent<CollectionFlyBinder>();
            binder.collectionPath = collectionPath;
            binder.flyConfig = slots;
            binder.viewTemplate = template.GetComponent<CollectionFlyItem>();
            binder.container = container;
            binder.useQueue = useQueue;
            binder.usePool = usePool;
            // The layout group is added only when asked for, and only FlyPanel's all-at-once
            // binder asks.
            if (layout) binder.layoutGroup = go.AddComponent<UnityEngine.UI.LayoutGroup>();
        }, panel.transform);
        return container;
    }

    static GameObject Template()
    {
        return TestScene.Build("Template", go =>
        {
            go.AddComponent<DataContext>();
            go.AddComponent<CollectionFlyItem>().duration = 0.5f;
        });
    }

    static GameObject View(Transform container, int index)
    {
        // Returns the index-th child of the container, which in these tests is the view of the
        // index-th item.
        return container.GetChild(index).gameObject;
    }

    // A panel whose Items fly one by one to slots at x 10 and 20, and all at once, through a
    // layout, to slots at x 100 and 110.
    static PanelModel FlyPanel(out Transform queued, out Transform together, out Transform[] allSlots)
    {
        Engine.Reset();
        var model = new PanelModel();
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        var template = Template();
        allSlots = Slots(100);
        // Both binders share one template and one model but fly to different slots.
        queued = AddBinder(panel, template, Slots(10), true, false);
        together = AddBinder(panel, template, allSlots, false, false, layout: true);
        Engine.Step(0.05f);
        return model;
    }

    [Fact]
    public void MakesAViewPerItemAndFliesThemOneByOneOrAllAtOnce()
    {
        var model = FlyPanel(out var queued, out var together, out var allSlots);

        var items = new[] { new PanelModel(), new PanelModel() };
        model.Items.AddRange(items);
        // The views exist as soon as the items are added, before any frame runs.
        Assert.Equal(2, queued.childCount);
        Assert.Same(items[1], View(queued, 1).GetComponent<DataContext>().Source);

        Engine.Step(0.05f);
        // After a frame, the queued binder shows only its first view, while the all-at-once binder
        // shows both.
        Assert.True(View(queued, 0).activeSelf);
        Assert.False(View(queued, 1).activeSelf);
        Assert.True(View(together, 0).activeSelf && View(together, 1).activeSelf);

        // 0.7 s is longer than the 0.5 s flight, so the first queued view has landed and the
        // second has set off.
        TestScene.Run(0.7f);
        Assert.Equal(10f, View(queued, 0).transform.position.x, 3);
        Assert.True(View(queued, 1).activeSelf);
        Assert.Equal(110f, View(together, 1).transform.position.x, 3);

        TestScene.Run(0.7f);
        Assert.Equal(20f, View(queued, 1).transform.position.x, 3);
    }

    [Fact]
    public void LaterItemsFlyToTheNextShownSlotAndARemovalKeepsTheWaitingOnes()
    {
        var model = FlyPanel(out var queued, out var together, out var allSlots);

        PanelModel b = new PanelModel();
        model.Items.Add(new PanelModel());
        TestScene.Run(0.8f);
        // With one item, the second slot of the layout binder stays hidden; it appears once a
        // second item exists.
        Assert.False(allSlots[1].gameObject.activeSelf);
        model.Items.Add(b);
        TestScene.Run(0.8f);
        Assert.Equal(20f, View(queued, 1).transform.position.x, 3);
        Assert.True(allSlots[1].gameObject.activeSelf);

        model.Items.Add(new PanelModel());
        GameObject queuedC = View(queued, 2), togetherC = View(together, 2);
        // Removing b moves c to index 1, so both of its views head for the second slot, at x 20
        // and x 110.
        model.Items.Remove(b);
        TestScene.Run(0.8f);
        Assert.Equal(20f, queuedC.transform.position.x, 3);
        Assert.Equal(110f, togetherC.transform.position.x, 3);
    }

    [Fact]
    public void RemovedAndClearedItemsGoBackToThePoolWithoutTheirSource()
    {
        Engine.Reset();
        var template = Template();
        // A pool named Reward is registered for the same template the binder uses.
        TestScene.Build("Pools", go => go.AddComponent<ViewPoolManager>().pools = new[]
        {
            new ViewPool { name = "Reward", itemPrefab = template },
        });
        var model = new PanelModel();
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        var container = AddBinder(panel, template, Slots(0), true, true);
        Engine.Step(0.05f);

        PanelModel a = new PanelModel(), b = new PanelModel();
        model.Items.Add(a);
        model.Items.Add(b);
        var viewA = View(container, 0);
        model.Items.Remove(a);
        // A removed view is released: it is hidden and its DataContext is emptied.
        Assert.False(viewA.activeSelf);
        Assert.Null(viewA.GetComponent<DataContext>().Source);

        var viewB = View(container, 1);
        model.Items.Clear();
        Assert.Null(viewB.GetComponent<DataContext>().Source);

        var c = new PanelModel();
        model.Items.Add(c);
        // The new item reuses a released view, so the container still has only two children.
        Assert.Same(c, viewB.GetComponent<DataContext>().Source);
        Assert.Equal(2, container.childCount);
    }

    [Fact]
    public void ADictionaryValueReplacedShowsInItsKeysView()
    {
        Engine.Reset();
        var model = new PanelModel();
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        var container = AddBinder(panel, Template(), Slots(0), false, false, "Entries");
        Engine.Step(0.05f);

        model.Entries.Add("a", new PanelModel());
        model.Entries.Add("b", new PanelModel());
        var replacement = new PanelModel();
        // Replacing a key's value updates that key's view to the new pair instead of adding a
        // view.
        model.Entries["b"] = replacement;
        Assert.Equal(2, container.childCount);
        Assert.Equal(new KeyValuePair<string, PanelModel>("b", replacement), View(container, 1).GetComponent<DataContext>().Source);
    }

    [Fact]
    public void ViewPoolManagerFindsPoolsByPrefabAndNameAndWarnsOnUnknownOnes()
    {
        Engine.Reset();
        var road = new GameObject("RoadTemplate");
        // The prefab itself is inactive, yet GetViewItem returns an active copy.
        road.SetActive(false);
        TestScene.Build("Pools", go => go.AddComponent<ViewPoolManager>().pools = new[]
        {
            new ViewPool { name = "Road", itemPrefab = road },
        });
        var manager = ViewPoolManager.Instance;

        var item = manager.GetViewItem("Road");
        Assert.True(item.activeSelf);
        Assert.NotSame(road, item);
        manager.RelaseViewItem("Road", item);
        Assert.False(item.activeSelf);
        // After release the same object comes back, this time found through the pool of its
        // prefab.
        Assert.Same(item, manager.GetPool(road).GetViewItem());

        string log = TestScene.Logged(() =>
        {
            Assert.Null(manager.GetViewItem("River"));
            Assert.Null(manager.GetPool(new GameObject("Other")));
        });
        // Unknown names and unknown prefabs both give null and log the same message with their
        // name.
        Assert.Contains("Unregistered prefab River", log);
        Assert.Contains("Unregistered prefab Other", log);
    }
}
