// Stand-in for the push-news service: the news is a setting (the example's --news TEXT);
// showing it and running its action are logged.
using UnityEngine;

public class ObtavelPushService
{
    public static readonly ObtavelPushService Instance = new ObtavelPushService();

    /// <summary>Stand-in setting: the news waiting on the server, null when there is none.</summary>
    public static string News;

    public bool AreNewsAvailable() => News != null;

    /// <summary>True when there is news to show.</summary>
    public bool PSShowNews(bool show)
    {
        if (News == null) return false;
        Debug.Log("Push: news '" + News + "'");
        return true;
    }

    public void PSRunAction() => Debug.Log("Push: action of '" + News + "'");
}
