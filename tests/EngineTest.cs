using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine: no objects, time 0, preferences in memory.</summary>
public abstract class EngineTest
{
    protected const float Frame = Scenes.Frame;

    protected EngineTest()
    {
        Host.Reset();
        PlayerPrefs.FilePath = null;
        Application.systemLanguage = SystemLanguage.English;
        Random.InitState(1);
    }
}
