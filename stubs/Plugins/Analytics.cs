// Stand-in for the Google Analytics plug-in: events and screens are logged, not sent.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogEvent(string category, string action, string label, long value) =>
        Debug.Log($"Analytics: event {category}/{action} '{label}' {value}");

    public void LogScreen(string name) => Debug.Log("Analytics: screen " + name);
}
