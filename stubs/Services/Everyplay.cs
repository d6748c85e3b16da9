// Stand-in for the Everyplay gameplay-recording SDK, with no network and no video: recording is
// supported, and starting and stopping only flips a flag and is written to `events`.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
    /// <summary>
    /// Record of calls, "StartRecording" and "StopRecording".
    /// </summary>
    public static readonly List<string> events = new List<string>();

    private static bool recording;

    public static bool IsSupported()
    {
        return true;
    }

    public static bool IsRecording()
    {
        return recording;
    }

    public static void StartRecording()
    {
        recording = true;
        events.Add("StartRecording");
        Debug.Log("Everyplay: StartRecording");
    }

    public static void StopRecording()
    {
        recording = false;
        events.Add("StopRecording");
        Debug.Log("Everyplay: StopRecording");
    }
}
