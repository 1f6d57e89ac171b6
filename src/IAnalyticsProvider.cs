/// <summary>
/// Choice of analytics backend, and the contract for sending ordinary or standard events.
/// </summary>
public enum AnalyticsProviderType
{
    Unity,
    CalriTor
}

public interface IAnalyticsProvider
{
    bool EnableDebug { get; set; }

    void SendEvent(object obj);

    void SendStandardEvent(object obj);
}
