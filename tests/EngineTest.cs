using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine: no objects, time 0, preferences in memory.</summary>
public abstract class EngineTest
{
    protected const float Frame = 1 / 60f;

    protected EngineTest()
    {
        Host.Reset();
        PlayerPrefs.FilePath = null;
        Application.systemLanguage = SystemLanguage.English;
        Random.InitState(1);
    }

    protected static void Run(float seconds)
    {
        for (var t = 0f; t < seconds; t += Frame) Host.Frame(Frame);
    }
}
