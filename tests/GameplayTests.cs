/*
 * Drives whole rounds after Game.Play, checking the launcher queue, throws from the camera, drops
 * into the bin, losses, breaks, the ten-ball alarm, level-ups and the interstitial ad. State
 * passes through the static Globals, which Game.Reset clears, and through named scene objects
 * found with GameObject.Find. Every wait goes through Game.RunUntil with a time limit, so a
 * stalled game fails the test instead of hanging it. Helpers read lights, animators and queued
 * balls by name or tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>Gameplay from the example's start after Play. Contacts are the test's part: it calls
/// OnCollisionEnter on the game's own balls (Host.Collide) and holds balls on the bin floor (Game.Floor).</summary>
public class GameplayTests
{
    static Color Colour(int i) => Globals.coloresBolas[i];
    /// <summary>
    /// Looks up the named Light component by type name and reports whether it is enabled.
    /// </summary>
    static bool Lit(string light) => ((Light)GameObject.Find(light).GetComponent("Light")).enabled;
    static bool Multicolour(GameObject ball) => ball.GetComponent<BolaMultiColor>() != null;
    static Animator Animator(string name) => GameObject.Find(name).GetComponent<Animator>();

    /// <summary>Breaks a drop ball with a thrown multicolour ball while it falls fast.</summary>
    static void BreakOne()
    {
        // Waits up to 30 s for a drop in the bin and a multicolour queue head, so the throw is
        // multicolour. The 0.3 s of flight before contact gives the speed that a break needs, as
        // the break test shows.
        Game.RunUntil(() => Game.Drops().Length > 0 && Game.Queue().Length > 0 && Multicolour(Game.Queue()[0]), 30);
        var ball = Game.Throw();
        Game.Run(0.3f);
        Host.Collide(ball, Game.Drops()[0]);
        Game.Frame();
    }

    [Fact]
    public void Launcher_queue_fills_to_three_with_a_multicolour_ball_now_and_then()
    {
        // Waits up to 6 s for three queued balls. The head is multicolour, and the other two take
        // colour 0 or 1, the range that RulesTests gives level 1.
        Game.Play();
        Game.RunUntil(() => Game.Queue().Length == 3, 6);
        var queue = Game.Queue();
        Assert.True(Multicolour(queue[0]));
        Assert.All(queue.Skip(1), b => Assert.False(Multicolour(b)));
        Assert.All(queue.Skip(1), b => Assert.Contains(b.renderer.material.color, new[] { Colour(0), Colour(1) }));
        // A multicolour ball cycles its colour, so one second later the head's colour differs.
        var cycling = queue[0].renderer.material.color;
        Game.Run(1);
        Assert.NotEqual(cycling, queue[0].renderer.material.color);

        // Over 1500 frames, with a throw whenever the queue is full, each newly seen ball is
        // counted once through HashSet.Add. The starting multicolour head is already in the set,
        // so only later multicolour balls count, and between 1 and 3 are expected.
        var seen = new HashSet<GameObject>(queue);
        int multicolour = 0;
        for (int frame = 0; frame < 1500; frame++)
        {
            Game.Frame();
            multicolour += Game.Queue().Count(b => seen.Add(b) && Multicolour(b));
            if (Game.Queue().Length == 3) Game.Throw();
        }
        Assert.InRange(multicolour, 1, 3);
        Assert.True(seen.Count > 10);
    }

    [Fact]
    public void A_tap_throws_the_queue_head_from_the_camera_towards_the_point()
    {
        var main = Game.Play();
        Game.RunUntil(() => Game.Queue().Length == 3, 6);
        var queue = Game.Queue();
        var next = queue[1].renderer.material.color;
        var camera = Camera.main.transform.position;
        // Throw returns the new ball above y 1000. It starts at the camera, and its velocity is
        // the offset to the tap point projected 800 deep, times 10·FrameLength.
        var ball = Game.Throw(900, 500);
        Assert.Equal("BolaCristalMultiColor(Clone)", ball.name);
        Assert.Equal(0, Vector3.Distance(camera, ball.transform.position), 3);
        var towards = (Camera.main.ScreenToWorldPoint(new Vector3(900, 500, 800)) - camera) * (10 * Host.FrameLength);
        Assert.Equal(0, Vector3.Distance(towards, ball.rigidbody.velocity), 2);
        // The thrown head is destroyed, and the other two balls move up one place by tag.
        Assert.True(queue[0] == null);
        Assert.Equal(new[] { "BolaProxima0", "BolaProxima1" }, new[] { queue[1].tag, queue[2].tag });

        // The second throw uses the ball that was second, so its colour is the one saved before
        // the first throw, and it is plain.
        var second = Game.Throw();
        Assert.Equal(next, second.renderer.material.color);
        Assert.False(Multicolour(second));

        // Escape pauses play. A tap then throws nothing, and the last queued ball stays.
        Host.Key(KeyCode.Escape);
        Game.Frame();
        Assert.Null(Game.Throw());
        Assert.True(queue[2] != null);
    }

    [Fact]
    public void Drops_come_every_five_seconds_and_count_once_past_the_bin_entry()
    {
        Game.Play();
        // Floor 40 keeps drops in the bin. The visible count must reach 1 within 10 s.
        Game.Floor = 40;
        Game.RunUntil(() => Game.Text("BolasVisiblesText") == "1", 10);
        Assert.False(Globals.lanzandoBolasEnCubo);
        var seen = new HashSet<GameObject>(Game.Drops());
        var spawned = new List<Vector3>();
        // Each drop first seen in these 500 frames is recorded. Two new drops are expected, each
        // near x -600 and each appearing while lanzandoBolasEnCubo is true.
        for (int frame = 0; frame < 500; frame++)
        {
            Game.Frame();
            foreach (var drop in Game.Drops().Where(seen.Add))
            {
                spawned.Add(drop.transform.position);
                Assert.True(Globals.lanzandoBolasEnCubo);
            }
        }
        Assert.Equal(2, spawned.Count);
        Assert.All(spawned, p => Assert.InRange(p.x, -600, -599));
        // Once the flag clears, the count reads 3, and every drop lies right of x -435.
        Game.RunUntil(() => !Globals.lanzandoBolasEnCubo, 5);
        Assert.Equal("3", Game.Text("BolasVisiblesText"));
        Assert.All(Game.Drops(), d => Assert.True(d.transform.position.x > -435));
    }

    [Fact]
    public void A_ball_falling_out_counts_once_as_lost_with_a_red_minus_five()
    {
        Game.Play();
        Game.Floor = 40;
        Game.RunUntil(() => Game.Text("BolasVisiblesText") == "1", 10);
        // Removing the floor lets the drop fall out. Within 3 s it counts as lost, the visible
        // count returns to 0, and 5 points are taken.
        double points = Globals.puntos;
        Game.Floor = null;
        Game.RunUntil(() => Game.Text("BolasPerdidasText") == "1", 3);
        Game.Run(0.1f);
        Assert.Equal("0", Game.Text("BolasVisiblesText"));
        Assert.Equal(points - 5, Globals.puntos);
        // A single active "-5" label appears, in pure red. One second later the lost count and the
        // points are unchanged, so the loss counted only once.
        var minus = Host.ActiveObjects.Select(g => g.GetComponent<TextMesh>()).Single(t => t != null && t.text == "-5");
        Assert.Equal((1f, 0f, 0f), (minus.color.r, minus.color.g, minus.color.b));
        Game.Run(1);
        Assert.Equal("1", Game.Text("BolasPerdidasText"));
        Assert.Equal(points - 5, Globals.puntos);
    }

    [Fact]
    public void Fast_meetings_of_matching_balls_break_them_for_points_and_a_bonus()
    {
        Game.Play();
        Game.Floor = 40;
        Game.RunUntil(() => Game.Drops().Length >= 2, 12);
        // Two drops sit on the floor. The first throw of the round is the multicolour head, and it
        // meets the first drop after 0.3 s of flight.
        var (first, second) = (Game.Drops()[0], Game.Drops()[1]);
        var ball = Game.Throw();
        Game.Run(0.3f);
        Host.Collide(ball, first);
        Game.Frame();
        // A break hides the drop's renderer and activates all its child pieces. The first piece's
        // y velocity equals Globals.vel[0].y plus one frame of gravity.
        Assert.False(first.renderer.enabled);
        var pieces = first.transform.Cast<Transform>().ToArray();
        Assert.All(pieces, p => Assert.True(p.gameObject.activeInHierarchy));
        Assert.Equal(Globals.vel[0].y + Physics.gravity.y * Host.FrameLength, pieces[0].rigidbody.velocity.y, 2);
        // The first break scores 10 and shows two "+5" labels. The second break adds 25, bringing
        // both puntos and acumulate_points to 35.
        Assert.Equal(10, Globals.puntos);
        Assert.Equal(2, Host.ActiveObjects.Count(g => g.GetComponent<TextMesh>()?.text == "+5"));
        Host.Collide(ball, second);
        Game.Frame();
        Assert.Equal(35, Globals.puntos);
        Assert.Equal(35, Globals.acumulate_points);

        // Waits for a plain head plus one enabled drop in its colour and one in another colour.
        Color Head() => Game.Queue()[0].renderer.material.color;
        GameObject Drop(Func<Color, bool> colour) => Game.Drops().FirstOrDefault(d => d.renderer.enabled && colour(d.renderer.material.color));
        Game.RunUntil(() => Game.Queue().Length > 0 && !Multicolour(Game.Queue()[0]) && Drop(c => c == Head()) != null && Drop(c => c != Head()) != null, 40);
        var (same, other) = (Drop(c => c == Head()), Drop(c => c != Head()));
        // Two frames after the throw, meeting the same-colour drop scores nothing, and neither
        // does the later meeting with another colour. Only the same-colour meeting after 0.3 s
        // breaks the drop, for 10 points, and the points change at the Collide call itself.
        var plain = Game.Throw();
        Game.Frame();
        Game.Frame();
        Host.Collide(plain, same);
        Game.Run(0.3f);
        Host.Collide(plain, other);
        Assert.Equal(35, Globals.puntos);
        Host.Collide(plain, same);
        Assert.Equal(45, Globals.puntos);
        Assert.False(same.renderer.enabled);
    }

    [Fact]
    public void Ten_balls_in_play_sound_the_alarm_count_down_and_open_the_floor()
    {
        Game.Play();
        Game.Floor = 40;
        // With ten or more drops held on the floor, one second later the alarm and red lights are
        // on and the green light is off.
        Game.RunUntil(() => Globals.bolasVisibles >= 10, 70);
        Game.Run(1);
        Assert.True(Lit("Luz alarma") && Lit("LuzRoja") && !Lit("LuzVerde"));
        // CountDownAlarm reaches "0" within 6 s, with three Alarma sounds. Then the two alarm
        // gates slide past x -900 and 900.
        var countdown = GameObject.Find("CountDownAlarm").GetComponent<GUIText>();
        Game.RunUntil(() => countdown.text == "0", 6);
        Assert.Equal(3, Host.Sounds.Count(s => s == "Alarma"));
        Game.RunUntil(() => Game.Position("CompuertaAlarmaIzq(Clone)").x < -900 && Game.Position("CompuertaAlarmaDer(Clone)").x > 900, 3);

        // Without the floor the balls fall out. The countdown object goes, the lights return to
        // green, the left gate comes back past x -524, and no further Alarma sound plays.
        Game.Floor = null;
        Game.RunUntil(() => GameObject.Find("CountDownAlarm") == null, 3);
        Game.RunUntil(() => !Lit("Luz alarma") && Lit("LuzVerde") && !Lit("LuzRoja"), 2);
        Game.RunUntil(() => Game.Position("CompuertaAlarmaIzq(Clone)").x > -524, 5);
        Assert.Equal(3, Host.Sounds.Count(s => s == "Alarma"));
    }

    [Fact]
    public void A_thousand_points_level_up_with_a_countdown_and_new_walls()
    {
        var main = Game.Play();
        Game.Floor = 40;
        // 995 accumulated plus the 10-point multicolour break makes 1005, which crosses 1000. That
        // pauses play and shows the level 2 panel, whose countdown text starts at 5.
        Globals.acumulate_points = 995;
        BreakOne();
        Assert.True(main.OnPause());
        Assert.True(Animator("PanelNewLevel").GetBool("Show"));
        Assert.Equal("Level 2", Game.Text("TextNewLevel"));
        Assert.Equal("Increasing difficulty in... 5", Game.Text("TextStartingLevel"));
        // The text steps down once per second. Play stays paused at "... 1" and resumes within
        // about a second more.
        Game.Run(1.01f);
        Assert.Equal("Increasing difficulty in... 4", Game.Text("TextStartingLevel"));
        Game.RunUntil(() => Game.Text("TextStartingLevel").EndsWith("... 1"), 3.1f);
        Assert.True(main.OnPause());
        Game.RunUntil(() => !main.OnPause(), 1.1f);
        Assert.False(Animator("PanelNewLevel").GetBool("Show"));
        // The front wall takes one of colors_next_levels. The 5 points left over from 1005 leave
        // 995 to the next level, and GetBolasAinstanciar becomes 2.
        var wall = GameObject.Find("ParedFrontal_platform").renderer.material.color;
        Assert.Contains(wall, main.colors_next_levels.Select(c => (Color)c));
        Assert.Equal("Level 2. points to next level: 995", Game.Text("TextToNextLevel"));
        Assert.Equal(2, main.GetBolasAinstanciar());
    }

    [Fact]
    public void A_level_up_past_the_interval_shows_an_interstitial_that_stops_time()
    {
        // The handlers record when the ad loads, when it is presented, and whether
        // mostrando_intersticial is set during presentation. The events are static, so the
        // handlers are removed in finally to keep them out of later tests.
        float loaded = -1, presented = -1;
        bool flagWhilePresented = false;
        Action onLoad = () => loaded = Time.time;
        Action onPresent = () => { presented = Time.time; flagWhilePresented = Globals.mostrando_intersticial; };
        Game.Play();
        AdmobAdAgent.OnReceiveAdInterstitial += onLoad;
        AdmobAdAgent.OnPresentScreenInterstitial += onPresent;
        try
        {
            Game.Floor = 40;
            Globals.acumulate_points = 995;
            BreakOne();
            // The ad loads within 0.05 s of the level-up break and is presented about 2.5 s later.
            // Afterwards the flag is clear, and MostradaUnaVez reports that the ad was shown.
            Assert.InRange(Time.time - loaded, 0, 0.05f);
            Game.Run(2.6f);
            Assert.Equal(loaded + 2.5f, presented, 1);
            Assert.True(flagWhilePresented);
            Assert.False(Globals.mostrando_intersticial);
            Assert.True(AdmobAdListener.MostradaUnaVez());
        }
        finally
        {
            AdmobAdAgent.OnReceiveAdInterstitial -= onLoad;
            AdmobAdAgent.OnPresentScreenInterstitial -= onPresent;
        }
        // Setting the flag by hand stops time: timeScale is 0 after one frame and back to 1 one
        // frame after the flag is cleared.
        Globals.mostrando_intersticial = true;
        Game.Frame();
        Assert.Equal(0, Time.timeScale);
        Globals.mostrando_intersticial = false;
        Game.Frame();
        Assert.Equal(1, Time.timeScale);
    }
}
