/*
 * Analytics provider whose two send methods discard every event.
 */
using UnityEngine;
using Gravity;
using Newtonsoft.Json;

public class DummyAnalytisProvider : IAnalyticsProvider
{
    public bool EnableDebug { get; set; }

    public void SendEvent(object obj)
    {
    }

    public void SendStandardEvent(object obj)
    {
        // DO NOTHING
    }
}
