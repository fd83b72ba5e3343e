/*
 * Drives the engine loop from tests. Until advances frames until a condition holds or a real-time
 * limit passes, and EmptyScene loads a scene that builds nothing. Tests run one at a time because
 * they share the static engine and scene state.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames
{
    // Runs frames until the condition holds, within a generous limit of real time.
    public static bool Until(Func<bool> condition, double seconds = 30)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            // Returns false instead of throwing, so callers wrap it in Assert.True with their own
            // failure message.
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            EngineLoop.Frame();
        }
        return true;
    }

    public static void EmptyScene()
    {
        // The frame after LoadScene lets the load take effect before the caller continues.
        EngineLoop.RegisterScene("Empty", () => { });
        SceneManager.LoadScene("Empty");
        EngineLoop.Frame();
    }
}
