/*
 * Checks EventManager's delivery by event type. A normal listener hears every event of its type
 * until it is removed, and a once-listener hears only the first. A listener removed before any
 * trigger hears nothing.
 */
using System.Collections.Generic;
using Gravity.GameEvent;
using Xunit;

public class EventManagerTests
{
    [Fact]
    public void DeliversByTypeToListenersOnceListenerOnceRemovedNever()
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
        // OnGoalEvent has no listeners here, so triggering it adds nothing to heard.
        manager.TriggerEvent(new OnGoalEvent());
        // The once-listener has already gone: removing it again is harmless.
        manager.RemoveListener(once);
        manager.RemoveListener(always);
        manager.TriggerEvent(new OnParkingEvent());

        Assert.Equal(new[] { "always True", "once True", "always False" }, heard);
    }
}
