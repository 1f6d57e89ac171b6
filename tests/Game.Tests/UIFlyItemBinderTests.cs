using Gravity.DataBinding;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Count is fixed at 3, so three icons fly. The binder sets FlyDone on the first arrival and
/// invokes AllDone after the last.
/// </summary>
public class FlyModel : BindableObject
{
    bool flyDone;
    public BooleanEvent TriggerEvent { get; } = new BooleanEvent();
    public UnityEvent AllDone { get; } = new UnityEvent();
    public int Count { get { return 3; } }
    public bool FlyDone { get { return flyDone; } set { SetProperty(ref flyDone, value); } }
}

public class UIFlyItemBinderTests
{
    [Fact]
    public void FliesItsIconsToTheTargetAndReportsTheFirstArrivalAndTheLast()
    {
        Engine.Reset();
        var audio = UiScene.Audio(1f, "Coin");
        var target = new GameObject("Gold").transform;
        target.position = new Vector3(100, 0, 0);
        var parent = new GameObject("Flying").transform;
        UiScene.Add<UIItemFlyManager>(m =>
        {
            m.targets.Add(new UIItemFlyManager.FlyTarget { type = UIItemFlyManager.TargetType.GoldReward, target = target, flyDoneAudio = "Coin" });
            m.flyItemParent = parent;
        });
        var model = new FlyModel();
        int allDone = 0;
        model.AllDone.AddListener(() => allDone++);
        var panel = TestScene.Build("Panel", go => go.AddComponent<DataContext>().Source = model);
        TestScene.Build("Binder", go =>
        {
            var binder = go.AddComponent<UIFlyItemBinder>();
            binder.sourcePath = "TriggerEvent";
            binder.numberPath = "Count";
            binder.callbackPath = "FlyDone";
            binder.allFlyCompletePath = "AllDone";
            binder.prefab = UiScene.Add<UIFlyItem>().gameObject;
            // A hold of 0.1 s, then 100 units at 100 units a second, puts the first arrival about
            // 1.1 s after the trigger.
            binder.holdSpan = 0.1f;
            binder.moveSpeed = 100f;
        }, panel.transform);
        Engine.Step(0.02f);

        // The trigger spawns one icon per Count under flyItemParent at once.
        model.TriggerEvent.Invoke(true);
        Assert.Equal(3, parent.childCount);
        TestScene.Run(0.9f);
        Assert.False(model.FlyDone);
        TestScene.Run(0.2f);
        Assert.True(model.FlyDone);
        // The arrival plays the target's flyDoneAudio.
        Assert.True(audio.Sound("Coin").isPlaying);
        // AllDone waits for the last icon. The flown icons are then removed from the parent.
        Assert.Equal(0, allDone);
        TestScene.Run(0.25f);
        Assert.Equal(1, allDone);
        Assert.Equal(0, parent.childCount);
    }
}
