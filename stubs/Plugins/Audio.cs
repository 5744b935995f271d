// Stand-in for the audio plug-in: nothing is heard; each sound played is logged.
using UnityEngine;

public static class AudioController
{
    public static void ReleaseStreams() => Debug.Log("Audio: streams released");
    public static void Play(string name) => Debug.Log("Audio: " + name);
}
