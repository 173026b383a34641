// Stand-in for the analytics service's Tracking class: the service is not rebuilt.
// Each event is written to the log with its parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Tracking
{
    public static Tracking instance;

    public static void init()
    {
        if (instance == null)
        {
            instance = new Tracking();
        }
    }

    public void Log(string eventName, Dictionary<string, string> parameters)
    {
        Debug.Log("Tracking: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
