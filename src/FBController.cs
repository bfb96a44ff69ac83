using System.Collections.Generic;
using Facebook.Unity;

//This script logs the levels players reach to Facebook's analytics.
public static class FBController
{
    public static void LevelReached(int level)
    {
        //the event is logged once the SDK is initialized
        if (FB.IsInitialized)
        {
            LogLevel(level);
        }
        else
        {
            FB.Init(() => LogLevel(level));
        }
    }

    static void LogLevel(int level)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters[AppEventParameterName.Level] = level.ToString();
        FB.LogAppEvent(AppEventName.AchievedLevel, null, parameters);
    }
}
