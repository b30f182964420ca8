using GameAnalyticsSDK;

/// <summary>
/// Persistent singleton that hands design and progression events to GameAnalytics.
/// </summary>
public class GAManager : SingletonBase<GAManager>
{
    public void LogDesignEvent(string eventName)
    {
        GameAnalytics.NewDesignEvent(eventName);
    }

    public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
    {
        GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03);
    }

    public void LogProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
    {
        GameAnalytics.NewProgressionEvent(status, progression01, progression02, progression03, score);
    }
}
