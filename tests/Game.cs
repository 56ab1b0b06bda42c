using System;
using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene on a fresh stand-in engine, with prefs and the score server of the
/// test's own.</summary>
public static class Game
{
    /// <summary>A loopback port where nothing listens: the score server is down.</summary>
    public const string NoServer = "http://127.0.0.1:9";

    public static void Reset(string scoreServer = NoServer, string prefsFile = null)
    {
        Environment.SetEnvironmentVariable("http_proxy", scoreServer);
        Host.PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Host.Reset();
        Globals.puntos = Globals.puntosTemp = 0;
        Globals.bolasVisibles = Globals.bolasPerdidas = Globals.acumulate_points = 0;
        Globals.lanzandoBolasEnCubo = Globals.mostre_intersticial = Globals.mostrando_intersticial = false;
        Globals.lapsed_time_intersticial = Globals.interval_intersticial;
    }

    public static Main Start(string scoreServer = NoServer, string prefsFile = null)
    {
        Reset(scoreServer, prefsFile);
        Scene.Build();
        Host.Step();
        return (Main)GameObject.Find("Script").GetComponent("Main");
    }

    /// <summary>From the start: waits out the splash, taps Play and runs until play has begun.</summary>
    public static Main Play(string scoreServer = NoServer, string prefsFile = null)
    {
        var main = Start(scoreServer, prefsFile);
        Host.Run(4);
        Host.Tap(GameObject.Find("BotonJugar"));
        Host.Step();
        RunUntil(() => GameObject.Find("Compuerta(Clone)") == null && !main.OnPause(), 15);
        return main;
    }

    /// <summary>Runs frames until the condition holds; fails past the given seconds.</summary>
    public static void RunUntil(Func<bool> condition, float seconds)
    {
        for (int frames = (int)(seconds / Host.FrameLength); !condition(); frames--)
        {
            Assert.True(frames > 0, "timed out");
            Host.Step();
        }
    }

    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    public static string Text(string name)
    {
        var g = GameObject.Find(name);
        var mesh = g.GetComponent<TextMesh>();
        return mesh != null ? mesh.text : g.GetComponent<UnityEngine.UI.Text>().text;
    }
}
