/*
 * Tests how AnalyticsManager queues and sends events, and how VIAnalyticsProvider turns them into
 * entries. A class event becomes its type name with its public fields, and an enum or a string
 * becomes a bare name. Sent renders everything WBServiceProvider recorded as one string, so each
 * test compares a single line.
 */
using System.Linq;
using Gravity.Platform.Android;
using UnityEngine;
using Xunit;

public class AnalyticsManagerTests
{
    public enum Stage { Garage, Road }

    public class LevelEnd
    {
        public int level;
        public Stage stage;
    }

    public class Claim
    {
        public string item;
    }

    static string Sent()
    {
        // An entry whose Value is null prints as the bare key, and fields print as name=value
        // joined by commas.
        return string.Join(" | ", WBServiceProvider.Instance.SentEvents.Select(e =>
            e.Key + (e.Value == null ? "" : ": " + string.Join(", ", e.Value.Select(f => f.Key + "=" + f.Value)))));
    }

    [Fact]
    public void SendAllSendsTheLatestEventOfEachTypeOnlyWhenItChanged()
    {
        Engine.Reset();
        var analytics = AnalyticsManager.Instance;

        analytics.PostEvent(new LevelEnd { level = 1 });
        analytics.PostEvent(new LevelEnd { level = 2 });
        analytics.SendAll();
        analytics.PostEvent(new LevelEnd { level = 2 });
        analytics.SendAll();
        analytics.PostEvent(new LevelEnd { level = 3 });
        analytics.SendAll();
        // Level 1 is replaced by level 2 before sending, the repeated level 2 is not sent again,
        // and stage prints Garage because it is the enum's zero value.
        Assert.Equal("LevelEnd: level=2, stage=Garage | LevelEnd: level=3, stage=Garage", Sent());
    }

    [Fact]
    public void SendEventsRefusePrimitivesAndNull()
    {
        Engine.Reset();
        var analytics = AnalyticsManager.Instance;

        var log = TestScene.Logged(() =>
        {
            analytics.SendEvent(5);
            analytics.SendStandardEvent(2.5f);
            analytics.SendEvent(null);
        });
        // Primitives are named in the log by their full .NET type, and none of the three calls
        // reaches the service.
        Assert.Contains("Invalid event type System.Int32", log);
        Assert.Contains("Invalid event type System.Single", log);
        Assert.Contains("event is null", log);
        Assert.Equal("", Sent());
    }

    [Fact]
    public void VIAnalyticsProviderSendsPublicFieldsOrAnEnumOrStringAsTheCategory()
    {
        Engine.Reset();
        var provider = new VIAnalyticsProvider();
        provider.SendEvent(new LevelEnd { level = 4, stage = Stage.Road });
        provider.SendEvent(Stage.Garage);
        provider.SendEvent("Start");
        provider.SendEvent(new Claim());
        // A null string field prints as empty after item=.
        Assert.Equal("LevelEnd: level=4, stage=Road | Garage | Start | Claim: item=", Sent());
    }
}
