/*
 * Sends Unity Analytics custom events for ad calls and for mission start and end. Every event is
 * built in one shared dictionary that is never cleared. As a result, keys set by earlier calls are
 * sent along with later events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;


public class CustomAnalytics : Singleton<CustomAnalytics>
{
    Dictionary<string, object> analyticsDictionary = new Dictionary<string, object>();
    
    public void OnAdCall(string adCompany, bool gotCalled)
    {
        analyticsDictionary["Ad Company "] = adCompany;
        if (gotCalled)
        {
            analyticsDictionary["Got Called"] = true;
        }
        else
        {
            analyticsDictionary["Got Called"] = false;
        }
        Analytics.CustomEvent("AdsCalled", analyticsDictionary);
    }

    public void OnMissionStart(int missionNumber)
    {
        // Only the mission number changes here, so Completed, Stars Earned and ad keys from
        // earlier calls go out too.
        analyticsDictionary["Mission Number "] = missionNumber;
        Analytics.CustomEvent("MissionStart", analyticsDictionary);
    }

    public void OnMissionEnd(int missionNumber, bool completed, int starsAwarded)
    {
        analyticsDictionary["Mission Number "] = missionNumber;
        if (completed)
        {
            analyticsDictionary["Completed"] = true;
            analyticsDictionary["Stars Earned "] = starsAwarded;
        }
        else 
        {
            analyticsDictionary["Completed"] = false;
            // A failed mission reports zero stars whatever starsAwarded holds.
            analyticsDictionary["Stars Earned "] = 0;
        }
        
        Analytics.CustomEvent("MissionEnd", analyticsDictionary);
    }


}
