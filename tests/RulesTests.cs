/*
 * Checks the level tables and two timed readouts by setting Globals by hand instead of playing for
 * them. Levels advance by calling UpdateDifficulty with acumulate_points at 1000, and
 * HideDialogNewLevel closes each panel before the next step. GetRandomColor is sampled 100 times
 * to find the highest colour index each level allows.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The rules that gameplay rests on: colours and steps per level, the alarm countdown, the score readout.</summary>
public class RulesTests
{
    [Fact]
    public void Each_level_widens_the_colours_and_steps_up_drops_and_unlocks_at_a_thousand_points()
    {
        var main = Game.Start();
        Globals.acumulate_points = 999;
        main.UpdateDifficulty();
        Assert.Equal("Level 1. points to next level: 1", Game.Text("TextToNextLevel"));
        // widest is indexed by level, with index 0 unused: level 4 allows colour indices up to 2,
        // and level 21 up to 7. unlocking lists the levels whose panel announces a new ball.
        int[] widest = { 0, 1, 1, 2, 2, 2, 3, 3, 3, 3, 4, 5, 5, 5, 5, 6, 6, 6, 6, 6, 7, 7 };
        int[] unlocking = { 3, 6, 10, 12, 16, 20 };
        for (int level = 1; level <= 21; level++)
        {
            if (level > 1)
            {
                Globals.acumulate_points = 1000;
                main.UpdateDifficulty();
                Assert.Equal("Level " + level, Game.Text("TextNewLevel"));
                Assert.Equal(unlocking.Contains(level) ? "New ball unblocked!" : "", Game.Text("PowerUnblocked"));
                main.HideDialogNewLevel();
            }
            Assert.Equal(widest[level], Enumerable.Range(0, 100).Max(_ => main.GetRandomColor()));
            // Expected GetBolasAinstanciar: 1 at level 1, 2 for levels 2–4, 3 for 5–9, 4 for
            // 10–19, and 5 from 20.
            Assert.Equal(level < 2 ? 1 : level < 5 ? 2 : level < 10 ? 3 : level < 20 ? 4 : 5, main.GetBolasAinstanciar());
        }
    }

    [Fact]
    public void Alarm_countdown_restarts_after_any_tick_below_ten_and_rests_at_zero()
    {
        var main = Game.Play();
        Game.Floor = 40;
        var countdown = main.textCountDownAlarm.GetComponent<GUIText>();
        Globals.bolasVisibles = 10;
        // Once the countdown reaches 3, dropping to nine balls hides it. Back at ten, it restarts
        // from 5 instead of resuming, then rests at 0. Five Alarma sounds are heard across both
        // runs.
        Game.RunUntil(() => countdown.text == "3", 4);
        Globals.bolasVisibles = 9;
        Game.Run(1);
        Assert.False(main.textCountDownAlarm.activeInHierarchy);
        Globals.bolasVisibles = 10;
        Game.Run(1);
        Assert.Equal("5", countdown.text);
        Game.RunUntil(() => countdown.text == "0", 6);
        Game.Run(3);
        Assert.Equal("0", countdown.text);
        Assert.Equal(5, Host.Sounds.Count(s => s == "Alarma"));
    }

    [Fact]
    public void Score_readout_counts_a_point_a_tick_and_never_below_zero()
    {
        Game.Play();
        // The readout clamps negative points to 0. It climbs toward 30 at about a point per tick,
        // reading 8–12 after 0.1 s, and steps down to 25 when points fall.
        Globals.puntos = -10;
        Game.Run(0.5f);
        Assert.Equal("0", Game.Text("3DScore"));
        Globals.puntos = 30;
        Game.Run(0.1f);
        Assert.InRange(int.Parse(Game.Text("3DScore")), 8, 12);
        Game.Run(1);
        Assert.Equal("30", Game.Text("3DScore"));
        Globals.puntos = 25;
        Game.Run(1);
        Assert.Equal("25", Game.Text("3DScore"));
    }
}
