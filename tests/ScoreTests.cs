/*
 * Runs the high-score flow against a ScoreServer whose request log is captured in a StringWriter.
 * The constructor seeds three rows, Ann 300, Bob 200 and Cid 100, by calling Handle directly, and
 * Dispose stops the server. Tests pass Url to Game.Play or Game.Start, which set it as the
 * http_proxy variable. A run is left through the pause dialog's MENU button, and the Panel
 * animator's TypeDialog and the dialog text are then read to follow the record, no-record and
 * failure paths.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>HS_Controller and HighScore against the score-server stand-in on a free loopback port.</summary>
public sealed class ScoreTests : System.IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly ScoreServer server;
    string Url => "http://127.0.0.1:" + server.Port;

    public ScoreTests()
    {
        // Port 0 lets the server take a free port, which is read back through server.Port.
        server = new ScoreServer(0, log);
        foreach (var (name, score) in new[] { ("Ann", 300), ("Bob", 200), ("Cid", 100) })
            server.Handle($"/add_score.php?name={name}&score={score}&hash=x");
    }

    public void Dispose() => server.Dispose();

    static Animator Dialog => GameObject.Find("Panel").GetComponent<Animator>();

    /// <summary>Plays a run worth the given points and leaves it by the pause dialog's MENU button.</summary>
    static void LeaveRunWith(int points)
    {
        // Sets the run's points, pauses with Escape and taps MENU. The dialog shows the checking
        // text with TypeDialog 3 before any result arrives.
        Globals.puntos = points;
        Host.Key(KeyCode.Escape);
        Host.Step();
        Host.Tap(GameObject.Find("BotonMenuDialogo"));
        Game.RunUntil(() => Game.Text("Text") == "Checking highscore...", 1);
        Assert.True(Dialog.GetBool("Show"));
        Assert.Equal(3, Dialog.GetInteger("TypeDialog"));
        Host.Step();
    }

    static void TapDialogButton()
    {
        Host.Tap(GameObject.Find("Positive_button"));
        // A short run of frames after the tap, before the next asserts read the dialog.
        Host.Run(0.04f);
    }

    [Fact]
    public void Menu_title_lists_the_table_fetched_at_start()
    {
        var prefs = Path.GetTempFileName();
        // The prefs file stores the player's own best of 90, which shows as the "You" line under
        // the fetched table.
        File.WriteAllText(prefs, Main.GAME_PREFS_RECORD_YOU_POINTS + "\t90\n");
        Game.Start(Url, prefs);
        Host.Run(11);
        Assert.Equal("HIGHSCORE\n1.- Ann...300\n2.- Bob...200\n3.- Cid...100\nYou...90_", Game.Text("Titulo"));
    }

    [Fact]
    public void A_record_is_named_sent_with_its_hash_and_listed_back_in_the_menu()
    {
        Game.Play(Url);
        LeaveRunWith(150);
        Assert.Equal("New record!", Game.Text("Text"));
        Assert.Equal(1, Dialog.GetInteger("TypeDialog"));
        // The name "Zed-9 x" is sent as Zed9x. The hash is MDMine.encrypt of the name, the score
        // and a fixed suffix concatenated.
        GameObject.Find("InputField").GetComponent<InputField>().text = "Zed-9 x";
        TapDialogButton();
        Assert.Equal("Highscore updated", Game.Text("Text"));
        Assert.Equal(2, Dialog.GetInteger("TypeDialog"));
        Assert.Contains("/add_score.php?name=Zed9x&score=150&hash=" + MDMine.encrypt("Zed9x150YOUR_SECRET_KEY"), log.ToString());
        var scores = Camera.main.GetComponent<HS_Controller>();
        // 150 takes third place, and Cid drops out.
        Assert.Equal(new[] { "Ann", "Bob", "Zed9x" }, scores.GetNames());
        Assert.Equal(new[] { 300, 200, 150 }, scores.GetPoints());

        TapDialogButton();
        Assert.False(Dialog.GetBool("Show"));
        // Closing the dialog returns to the menu. Within 25 s its title lists Zed9x third and the
        // stored own best of 150, and no errors are logged.
        Game.RunUntil(() => GameObject.Find("Titulo") != null && Game.Text("Titulo").EndsWith("3.- Zed9x...150\nYou...150_"), 25);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void No_record_or_a_failed_update_still_leads_back_to_the_menu()
    {
        Game.Play(Url);
        LeaveRunWith(100);
        // 100 only equals Cid's 100, so it is not a record.
        Assert.Equal("No new record high", Game.Text("Text"));
        Assert.Equal(2, Dialog.GetInteger("TypeDialog"));
        TapDialogButton();
        Game.RunUntil(() => GameObject.Find("BotonTextoPlay") != null, 2);

        Game.Play(Url);
        LeaveRunWith(500);
        Assert.Equal("New record!", Game.Text("Text"));
        // With the server down, even an empty name goes to the update, which fails. The log still
        // holds the display_max_score request for 500.
        server.Dispose();
        GameObject.Find("InputField").GetComponent<InputField>().text = "";
        TapDialogButton();
        Assert.Equal("Failed to update the highscore", Game.Text("Text"));
        Assert.Contains("/display_max_score.php?score=500", log.ToString());
        TapDialogButton();
        Game.RunUntil(() => GameObject.Find("BotonTextoPlay") != null, 2);
    }

    [Fact]
    public void HighScore_reads_places_and_saves_its_three_rows()
    {
        // Seeds the separate table that HighScore reads, with an empty third row.
        server.Handle("/guardarHighscore.php?n_a_m_e_1=Ann&p_o_i_n_t_s_1=300&n_a_m_e_2=Bob&p_o_i_n_t_s_2=200&n_a_m_e_3=&p_o_i_n_t_s_3=0");
        Game.Reset(Url);
        // While unreachable, HighScore fills nothing. Once reachable, it reads Ann, Bob and an
        // empty row worth 0.
        Host.InternetReachability = NetworkReachability.NotReachable;
        var offline = new GameObject("Offline").AddComponent<HighScore>();
        Host.Run(0.1f);
        Assert.False(offline.DataFilled());

        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        var scores = new GameObject("HighScore").AddComponent<HighScore>();
        Host.Run(0.1f);
        Assert.True(scores.DataFilled());
        Assert.Equal(new[] { "Ann", "Bob", "" }, scores.GetNames());
        Assert.Equal(new[] { 300, 200, 0 }, scores.GetPoints());

        // 250 beats Bob's 200 and lands second, pushing Bob to third. 150 then beats none of 300,
        // 250 and 200.
        Globals.puntos = 250;
        Assert.True(scores.NuevoRecord());
        scores.UpdateHighScore("Zed");
        Assert.Equal(new[] { "Ann", "Zed", "Bob" }, scores.GetNames());
        Assert.Equal(new[] { 300, 250, 200 }, scores.GetPoints());
        Globals.puntos = 150;
        Assert.False(scores.NuevoRecord());

        // A new HighScore reads back the saved order.
        var later = new GameObject("Later").AddComponent<HighScore>();
        Host.Run(0.1f);
        Assert.Equal(new[] { "Ann", "Zed", "Bob" }, later.GetNames());
        Assert.Equal(new[] { 300, 250, 200 }, later.GetPoints());

        // One that has read no table yet still saves a new first place.
        Host.InternetReachability = NetworkReachability.NotReachable;
        var unread = new GameObject("Unread").AddComponent<HighScore>();
        Host.Run(0.1f);
        // puntos is still 150, so the saved table's first row reads Eve 150 and its second row is
        // empty.
        unread.UpdateHighScore("Eve");
        Host.Run(0.1f);
        Assert.StartsWith("n_a_m_e_1=Eve, p_o_i_n_t_s_1=150.\nn_a_m_e_2=, p_o_i_n_t_s_2=0.", server.Handle("/leerHighscore.php"));
    }

    [Fact]
    public void FillScores_takes_fewer_rows_and_stops_at_a_bad_number()
    {
        Game.Start();
        var scores = Camera.main.GetComponent<HS_Controller>();
        // Two rows fill two places. The third keeps a null name and 0 points, and IsDataFilled is
        // still true.
        scores.fillScores("Ann|300.\nBob|200.");
        Assert.True(scores.IsDataFilled());
        Assert.Equal(new[] { "Ann", "Bob", null }, scores.GetNames());
        Assert.Equal(new[] { 300, 200, 0 }, scores.GetPoints());

        // Game.Start rebuilds the scene, so each case begins with an empty HS_Controller.
        Game.Start();
        scores = Camera.main.GetComponent<HS_Controller>();
        // "3x0" fails to parse, so filling stops there: Ann's name is kept, her points stay 0, and
        // Bob is never read.
        scores.fillScores("Ann|3x0.\nBob|200.");
        Assert.Equal(new[] { "Ann", null, null }, scores.GetNames());
        Assert.Equal(new[] { 0, 0, 0 }, scores.GetPoints());

        // Rows go to the places in the order they come, after any other line, three at most.
        Game.Start();
        scores = Camera.main.GetComponent<HS_Controller>();
        scores.fillScores("New record created successfully\nAnn|300.\nBob|200.\nCid|100.\nDan|50.");
        Assert.Equal(new[] { "Ann", "Bob", "Cid" }, scores.GetNames());
        Assert.Equal(new[] { 300, 200, 100 }, scores.GetPoints());
    }
}
