/*
 * Exercises the example's start-up flow through the Game and Host helpers, or through Program.Run
 * with a text script. The flows covered are the splash, the menu, play, pause, sound, personal
 * best, quitting and game over. Each test sets up a fresh start or run and advances simulated time
 * with Run, Step or RunUntil. It then checks scene objects, texts, camera, audio and the prefs
 * file. Host settings are static, so a test that changes one, such as FrameLength, sets it back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The jobs that run from the example's start.</summary>
public class StartTests
{
    /// <summary>
    /// Expected camera position once the menu slide ends; the first test only requires it within 20
    /// units.
    /// </summary>
    static readonly Vector3 MenuCamera = new Vector3(10, 955, -698.86f);

    [Fact]
    public void Splash_then_the_camera_slides_to_the_menu_with_its_music()
    {
        var output = new StringWriter();
        Game.Reset();
        // After 2.9 seconds of script the play text has been written, but the camera is still at z
        // -1000, to three decimals, and the menu music has not played.
        Program.Run(new StringReader("wait 2.9\n"), output);
        Assert.Contains("BotonTextoPlay: Play", output.ToString());
        Assert.Equal(-1000, Camera.main.transform.position.z, 3);
        Assert.DoesNotContain("MusicaMenu", Host.Sounds);

        Game.Start();
        // After 3.2 seconds the camera has moved past -990. Exactly one sound starting with
        // "Musica" has played, and it is MusicaMenu.
        Host.Run(3.2f);
        Assert.True(Camera.main.transform.position.z > -990);
        Assert.Equal(new[] { "MusicaMenu" }, Host.Sounds.Where(s => s.StartsWith("Musica")));
        Host.Run(3);
        Assert.True(Vector3.Distance(Camera.main.transform.position, MenuCamera) < 20);
    }

    [Fact]
    public void Menu_title_types_itself_then_the_scores_or_the_no_connection_text()
    {
        var prefs = Path.GetTempFileName();
        // Seeds the prefs file with the record key and 120, tab separated, so the typed scores end
        // with "You...120".
        File.WriteAllText(prefs, Main.GAME_PREFS_RECORD_YOU_POINTS + "\t120\n");
        Game.Start(prefsFile: prefs);
        // Half a second in, the title is partly typed with a trailing underscore cursor and 4 to 9
        // characters. A second later it has grown from that same prefix.
        Host.Run(0.5f);
        var typed = Game.Text("Titulo");
        Assert.EndsWith("_", typed);
        Assert.InRange(typed.Length, 4, 9);
        Host.Run(1);
        var later = Game.Text("Titulo").TrimEnd('_');
        Assert.StartsWith(typed.TrimEnd('_'), later);
        Assert.True(later.Length > typed.Length);
        Host.Run(7);
        Assert.Equal("HIGHSCORE\nYou...120_", Game.Text("Titulo"));
        // Scores that come after that was typed are typed anew, not run on from its end.
        Camera.main.GetComponent<HS_Controller>().fillScores("Ann|300.");
        // The fetched score is listed first as "1.-", and the personal best stays last.
        Host.Run(4);
        Assert.Equal("HIGHSCORE\n1.- Ann...300\nYou...120_", Game.Text("Titulo"));

        Game.Start();
        // Unreachable network set after start; within 10 seconds the title types the no-connection
        // text instead of scores.
        Host.InternetReachability = NetworkReachability.NotReachable;
        Host.Run(10);
        Assert.Equal("No internet connection\nto view high scores_", Game.Text("Titulo"));
    }

    [Fact]
    public void Play_opens_the_doors_flies_in_and_starts_the_game()
    {
        var main = Game.Start();
        Host.Run(4);
        // The door position is recorded before the tap, so the check below can require the door to
        // have moved more than 50 units in negative x within a second.
        var doorAtMenu = Game.Position("PuertaIzquierdaMenu(Clone)");
        Host.Tap(GameObject.Find("BotonJugar"));
        Host.Run(1);
        Assert.True(Game.Position("PuertaIzquierdaMenu(Clone)").x < doorAtMenu.x - 50);
        Assert.True(GameObject.Find("Compuerta(Clone)") != null);
        // Waits up to 10 seconds for the gate to go. By then the camera is pitched to at least 85
        // degrees and the menu is gone.
        Game.RunUntil(() => GameObject.Find("Compuerta(Clone)") == null, 10);
        Assert.True(Camera.main.transform.rotation.eulerAngles.x >= 85);
        Assert.True(GameObject.Find("Menu") == null);
        Assert.False(((Light)GameObject.Find("LuzVerde").GetComponent("Light")).enabled);
        // The green light must come on within 1.1 seconds of the gate vanishing.
        Game.RunUntil(() => ((Light)GameObject.Find("LuzVerde").GetComponent("Light")).enabled, 1.1f);
        Assert.True(((AudioSource)GameObject.Find("Musica").GetComponent(typeof(AudioSource))).isPlaying);
        Assert.False(((AudioSource)GameObject.Find("MusicaMenu").GetComponent(typeof(AudioSource))).isPlaying);
        Assert.Contains(Program.ShownTexts(), t => t.text == "Level 1. points to next level: 1000");
        Assert.Empty(Host.Errors);

        // At 100 frames a second the camera is in place before it has tilted; play still begins.
        Host.FrameLength = 0.01f;
        // The finally block restores 0.02 even if Play throws, since later steps would otherwise
        // inherit the static frame length.
        try { Game.Play(); }
        finally { Host.FrameLength = 0.02f; }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Pause_dialog_continues_or_leaves_for_the_menu()
    {
        var main = Game.Play();
        // One step after Escape the game is paused with timeScale 0. The dialog button texts
        // appear after the next step.
        Host.Key(KeyCode.Escape);
        Host.Step();
        Assert.True(main.OnPause());
        Assert.Equal(0, Time.timeScale);
        Host.Step();
        Assert.Equal("MENU", Game.Text("BotonTextoMenu"));
        Assert.Equal("CONTINUE", Game.Text("BotonTextoContinuar"));
        // While paused, a second of Run leaves Time.time unchanged.
        float stopped = Time.time;
        Host.Run(1);
        Assert.Equal(stopped, Time.time);

        Host.Tap(GameObject.Find("BotonContinuarDialogo"));
        Host.Run(0.2f);
        Assert.True(GameObject.Find("DialogoPausa(Clone)") == null);
        Assert.False(main.OnPause());
        Assert.Equal(1, Time.timeScale);

        Host.Key(KeyCode.Escape);
        Host.Step();
        Host.Tap(GameObject.Find("BotonMenuDialogo"));
        Host.Run(0.2f);
        Assert.True(GameObject.Find("DialogoPausa(Clone)") == null);
        // Waits up to 20 seconds for the door to come back within 2 units of that position. The
        // menu has then reset both counters and removed every BolaCristal.
        Game.RunUntil(() => Vector3.Distance(Game.Position("PuertaIzquierdaMenu(Clone)"), new Vector3(-247, 897.3318f, -304)) < 2, 20);
        Host.Step();
        Assert.Equal("Play", Game.Text("BotonTextoPlay"));
        Assert.Equal("0", Game.Text("BolasPerdidasText"));
        Assert.Equal("0", Game.Text("3DScore"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("BolaCristal"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Sound_corner_toggles_all_sound_stores_it_and_never_throws_a_ball()
    {
        var prefs = Path.GetTempFileName();
        Game.Start(prefsFile: prefs);
        // Each press at this point toggles AudioListener.volume and writes the state to prefs. The
        // third press leaves sound off, so the Play below starts muted.
        Host.Press(1270, 710);
        Host.Step();
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("False", File.ReadAllText(prefs));
        Host.Press(1270, 710);
        Host.Step();
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("True", File.ReadAllText(prefs));
        Host.Press(1270, 710);
        Host.Step();

        Game.Play(prefsFile: prefs);
        Assert.Equal(0, AudioListener.volume);
        Game.RunUntil(() => GameObject.FindGameObjectsWithTag("BolaProxima0").Length == 1, 3);
        var head = GameObject.FindGameObjectsWithTag("BolaProxima0")[0];
        // Pressing during play turns sound back on. The queued ball is still there, and no
        // BolaCristal is above y 500.
        Host.Press(1270, 710);
        Host.Run(0.5f);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(head != null);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("BolaCristal"), b => b.transform.position.y > 500);
    }

    [Fact]
    public void Personal_best_is_kept_on_leaving_a_run_or_quitting()
    {
        var prefs = Path.GetTempFileName();
        Game.Play(prefsFile: prefs);
        // Points are set directly. Leaving through the menu shows the failed-check text yet still
        // stores 250.
        Globals.puntos = 250;
        Host.Key(KeyCode.Escape);
        Host.Step();
        Host.Tap(GameObject.Find("BotonMenuDialogo"));
        Host.Run(0.5f);
        Assert.Equal("Failed checking the highscore", Game.Text("Text"));
        Assert.Contains("\t250", File.ReadAllText(prefs));
        Host.Tap(GameObject.Find("Positive_button"));
        Host.Run(15);
        Assert.Equal("HIGHSCORE\nYou...250_", Game.Text("Titulo"));

        Game.Play(prefsFile: prefs);
        Globals.puntos = 200;
        // Quitting with a lower score keeps 250; quitting with 300 replaces it.
        Host.Quit();
        Assert.Contains("\t250", File.ReadAllText(prefs));
        Game.Play(prefsFile: prefs);
        Globals.puntos = 300;
        Host.Quit();
        Assert.Contains("\t300", File.ReadAllText(prefs));
    }

    [Fact]
    public void Escape_in_the_menu_quits()
    {
        Game.Reset();
        // Time.time under 6 shows that quitting after 5 seconds ended the script before its
        // 100-second wait.
        Program.Run(new StringReader("wait 5\nkey Escape\nwait 100\n"), new StringWriter());
        Assert.True(Host.HasQuit);
        Assert.True(Time.time < 6);
    }

    [Fact]
    public void Fifty_lost_balls_show_game_over_whose_button_leaves_the_run()
    {
        Game.Play();
        // At 49, one more lost ball reaches 50 and must bring up game over within 12 seconds. Its
        // button then returns to the menu, where the counter resets to "0".
        Globals.bolasPerdidas = 49;
        Game.RunUntil(() => GameObject.Find("GameOver") != null, 12);
        Assert.Equal("50", Game.Text("BolasPerdidasText"));
        Assert.True(GameObject.Find("ButtonOkGameOver") != null);
        Host.Tap(GameObject.Find("ButtonOkGameOver"));
        Host.Step();
        Assert.True(GameObject.Find("GameOver") == null && GameObject.Find("ButtonOkGameOver") == null);
        Game.RunUntil(() => GameObject.Find("BotonTextoPlay") != null, 2);
        Game.RunUntil(() => Game.Text("BolasPerdidasText") == "0", 20);
    }
}
