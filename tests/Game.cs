using System;
using System.IO;
using System.Linq;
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
        Floor = null;
    }

    /// <summary>The bin floor's height, or none (Reset clears it). The stand-in simulates no contacts, so a test plays the
    /// floor's part: after each frame a ball that sank below it is set back on it, at rest vertically.</summary>
    public static float? Floor;

    public static void Frame()
    {
        Host.Step();
        if (Floor is float y)
            foreach (var ball in GameObject.FindGameObjectsWithTag("BolaCristal").Where(b => b.transform.position.y < y))
            {
                var p = ball.transform.position;
                ball.transform.position = new Vector3(p.x, y, p.z);
                var v = ball.rigidbody.velocity;
                ball.rigidbody.velocity = new Vector3(v.x, 0, v.z);
            }
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Host.FrameLength); i > 0; i--) Frame();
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
        Run(4);
        Host.Tap(GameObject.Find("BotonJugar"));
        Frame();
        RunUntil(() => GameObject.Find("Compuerta(Clone)") == null && !main.OnPause(), 15);
        return main;
    }

    /// <summary>Runs frames until the condition holds; fails past the given seconds.</summary>
    public static void RunUntil(Func<bool> condition, float seconds)
    {
        for (int frames = (int)(seconds / Host.FrameLength); !condition(); frames--)
        {
            Assert.True(frames > 0, "timed out");
            Frame();
        }
    }

    /// <summary>The queued next balls, front first.</summary>
    public static GameObject[] Queue() =>
        new[] { "BolaProxima0", "BolaProxima1", "BolaProxima2" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    /// <summary>The balls dropped into the bin.</summary>
    public static GameObject[] Drops() =>
        GameObject.FindGameObjectsWithTag("BolaCristal").Where(b => b.GetComponent<Bola>().instanciadaEnLanzadera).ToArray();

    /// <summary>Taps a screen point once a ball is queued; returns the ball thrown from the camera, if any.</summary>
    public static GameObject Throw(float x = 640, float y = 360)
    {
        RunUntil(() => Queue().Length > 0, 5);
        var before = GameObject.FindGameObjectsWithTag("BolaCristal");
        Host.Press(x, y);
        Frame();
        return GameObject.FindGameObjectsWithTag("BolaCristal").Except(before).SingleOrDefault(b => b.transform.position.y > 1000);
    }

    public static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    public static string Text(string name)
    {
        var g = GameObject.Find(name);
        var mesh = g.GetComponent<TextMesh>();
        return mesh != null ? mesh.text : g.GetComponent<UnityEngine.UI.Text>().text;
    }
}
