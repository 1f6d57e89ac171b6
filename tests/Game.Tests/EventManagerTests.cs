using System.Collections.Generic;
using Gravity.GameEvent;
using Xunit;

public class EventManagerTests
{
    [Fact]
    public void DeliversToListenersOnceListenerOnceRemovedNever()
    {
        var manager = EventManager.Instance;
        var heard = new List<string>();
        System.Action<OnParkingEvent> always = e => heard.Add("always " + e.success);
        System.Action<OnParkingEvent> once = e => heard.Add("once " + e.success);
        System.Action<OnParkingEvent> removed = e => heard.Add("removed");
        manager.AddListener(always);
        manager.AddListenerOnce(once);
        manager.AddListener(removed);
        manager.RemoveListener(removed);

        manager.TriggerEvent(new OnParkingEvent { success = true });
        manager.TriggerEvent(new OnParkingEvent { success = false });
        manager.RemoveListener(always);
        manager.TriggerEvent(new OnParkingEvent());

        Assert.Equal(new[] { "always True", "once True", "always False" }, heard);
    }

    [Fact]
    public void EventsGoByTypeAndRemovingAFiredOnceListenerIsHarmless()
    {
        var manager = EventManager.Instance;
        int goals = 0, crashes = 0;
        System.Action<OnGoalEvent> onGoal = e => goals++;
        System.Action<OnCrashEvent> onCrash = e => crashes++;
        manager.AddListenerOnce(onGoal);
        manager.AddListener(onCrash);

        manager.TriggerEvent(new OnGoalEvent());
        manager.RemoveListener(onGoal);
        manager.TriggerEvent(new OnGoalEvent());
        manager.TriggerEvent(new OnDieEvent());
        manager.RemoveListener(onCrash);

        Assert.Equal(1, goals);
        Assert.Equal(0, crashes);
    }
}
