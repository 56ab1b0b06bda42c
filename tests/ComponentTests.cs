/*
 * Exercises the game's small components one at a time, driving each through Host's frame loop:
 * Host.Step advances one frame, Host.Run advances a span of seconds, Host.Send delivers a message
 * such as OnBecameInvisible, and Host.Press and Host.Release feed pointer input. Each test first
 * builds its objects with Make or by hand and then advances frames before it checks anything,
 * because components act only when a frame runs. Destroyed objects are checked with == null even
 * though the C# references remain, so these checks rely on the engine's overloaded equality.
 */
using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>The small components, each through the stand-in's frame loop.</summary>
public class ComponentTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so this reset runs before every one. Without
    /// it, objects and Globals left by an earlier test would turn up in GameObject.Find and tag
    /// lookups here.
    /// </summary>
    public ComponentTests() => Game.Reset();

    /// <summary>
    /// Creates a named object and adds each listed component in the given order. With no types it
    /// returns a bare object, and callers fetch components back with GetComponent.
    /// </summary>
    static GameObject Make(string name, params System.Type[] components)
    {
        var g = new GameObject(name);
        foreach (var type in components) g.AddComponent(type);
        return g;
    }

    [Fact]
    public void Trozo_shows_drops_its_collider_and_goes_with_its_ball_when_invisible()
    {
        // Five pieces are built inactive under one ball, each with its renderer off, a collider,
        // and a Trozo set to destroy itself after a time.
        var ball = Make("Ball");
        var pieces = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            pieces[i] = new GameObject("Piece" + i);
            pieces[i].transform.parent = ball.transform;
            pieces[i].SetActive(false);
            pieces[i].AddComponent<Renderer>().enabled = false;
            pieces[i].AddComponent<Collider>();
            pieces[i].AddComponent<Trozo>().destroyAfterTime = true;
        }
        // Only piece 0 is activated, so the first Step starts just that piece, which the next
        // asserts expect to turn its renderer and collider on.
        pieces[0].SetActive(true);
        Host.Step();
        Assert.True(pieces[0].renderer.enabled);
        Assert.True(pieces[0].GetComponent<Collider>().enabled);
        // After 0.22 s of frames the collider is expected to be off while the piece itself
        // remains.
        Host.Run(0.22f);
        Assert.False(pieces[0].GetComponent<Collider>().enabled);

        // The ball survives the first piece's removal. The second piece to become invisible takes
        // the ball with it, along with every child, including the still-inactive piece 4.
        Host.Send(pieces[0], "OnBecameInvisible");
        Host.Step();
        Assert.True(pieces[0] == null);
        Assert.True(ball != null);
        pieces[1].SetActive(true);
        Host.Send(pieces[1], "OnBecameInvisible");
        Host.Step();
        Assert.True(ball == null);
        Assert.True(pieces[4] == null);
    }

    [Fact]
    public void FadeTextMesh_fades_in_holds_fades_out_grows_and_goes()
    {
        // Alpha is low after one frame and rises with each Step until it reaches 1, while
        // characterSize grows during the fade-in.
        var text = Make("Text", typeof(TextMesh)).GetComponent<TextMesh>();
        text.gameObject.AddComponent<FadeTextMesh>();
        Host.Step();
        Assert.True(text.color.a < 0.2f);
        float size = text.characterSize;
        while (text.color.a < 1) Host.Step();
        Assert.True(text.characterSize > size);
        // Measured from full alpha, the text must still be opaque after 0.3 s and must be
        // destroyed within 5 s. The Time.time bound caps the wait.
        float full = Time.time;
        Host.Run(0.3f);
        Assert.True(text.color.a >= 1);
        while (text != null && Time.time < full + 5) Host.Step();
        Assert.True(text == null);
        // Destruction later than 0.3 s after full alpha shows a real hold, not an immediate
        // fade-out.
        Assert.True(Time.time > full + 0.3f);
    }

    [Fact]
    public void Puntos_label_fades_in_holds_a_second_fades_out_and_the_object_goes()
    {
        // Host.Prefab makes the label a template. Puntos instantiates it on its first frame, so
        // the copy is found under the "(Clone)" suffix.
        var template = Host.Prefab(Make("Label", typeof(TextMesh)));
        var points = Make("Points");
        points.AddComponent<Puntos>().textMeshPrefab = template.GetComponent<TextMesh>();
        Host.Step();
        var label = GameObject.Find("Label(Clone)").GetComponent<TextMesh>();
        while (label.color.a < 1) Host.Step();
        float full = Time.time;
        // A full second at full alpha leaves the label opaque and Points alive. Within 5 s Points
        // is destroyed, and by then its label has faded below 0.1 alpha.
        Host.Run(1f);
        Assert.True(label.color.a >= 1);
        Assert.True(points != null);
        while (points != null && Time.time < full + 5) Host.Step();
        Assert.True(points == null);
        Assert.True(label.color.a < 0.1f);
    }

    [Fact]
    public void Rotate_turns_only_while_its_light_is_on()
    {
        var lamp = Make("Lamp", typeof(Light));
        lamp.AddComponent<Rotate>().rotation = new Vector3(0, 10, 0);
        // The test expects the 10-degree y rotation to show after a single frame.
        Host.Step();
        Assert.Equal(10, lamp.transform.eulerAngles.y, 3);
        ((Light)lamp.GetComponent("Light")).enabled = false;
        Host.Run(0.5f);
        Assert.Equal(10, lamp.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void Translate_moves_by_direction_per_second_and_spins_when_asked()
    {
        var mover = Make("Mover");
        var translate = mover.AddComponent<Translate>();
        translate.direction = new Vector3(0, 50, 0);
        translate.translateToDestroy = true;
        var spinner = Make("Spinner");
        spinner.AddComponent<Translate>().rotate = true;
        // One second of frames moves the mover 50 along y, so direction is applied as units per
        // second. The spinner, with the default direction, turns but stays at y 0, and the mover
        // without rotate keeps the identity rotation.
        Host.Run(1f);
        Assert.Equal(50, mover.transform.position.y, 3);
        Assert.Equal(Quaternion.identity, mover.transform.rotation);
        Assert.NotEqual(Quaternion.identity, spinner.transform.rotation);
        Assert.Equal(0, spinner.transform.position.y);
    }

    [Fact]
    public void After_time_components_act_once_their_time_has_passed()
    {
        var doomed = Make("Doomed", typeof(DestroyObjectAfterTime));
        var solid = Make("Solid", typeof(Collider), typeof(DisableColliderAfterTime));
        var smoke = Make("Smoke", typeof(ParticleSystem), typeof(DestroyOnStop));
        // The runs add up: Doomed is alive at 2.9 s and gone by 3.1 s. The collider and Smoke last
        // to 4.9 s and change by 5.1 s. At that point Solid keeps its object and loses only its
        // collider, while Smoke's whole object is destroyed.
        Host.Run(2.9f);
        Assert.True(doomed != null);
        Host.Run(0.2f);
        Assert.True(doomed == null);
        Host.Run(1.8f);
        Assert.True(solid.GetComponent<Collider>().enabled);
        Assert.True(smoke != null);
        Host.Run(0.2f);
        Assert.False(solid.GetComponent<Collider>().enabled);
        Assert.True(solid != null);
        Assert.True(smoke == null);
    }

    [Fact]
    public void On_became_invisible_components_destroy_their_object()
    {
        var a = Make("A", typeof(DestroyOnBecameInvisible));
        var b = Make("B", typeof(DestroyTrozoOnBecameInvisible));
        // A first Step starts both components. The Send alone does not remove A in the same frame;
        // removal shows only after the following Step.
        Host.Step();
        Host.Send(a, "OnBecameInvisible");
        Host.Send(b, "OnBecameInvisible");
        Assert.True(a != null);
        Host.Step();
        Assert.True(a == null && b == null);
    }

    [Fact]
    public void Dialog_buttons_are_pressed_while_held_inside_them()
    {
        // Strings is built inactive so the dictionary is assigned before XmlLector starts, then
        // activated. After one frame, Dialog's private str field, read through reflection, must be
        // set.
        var strings = new GameObject("Strings");
        strings.SetActive(false);
        strings.AddComponent<XmlLector>().dictionary = Scene.Strings();
        strings.SetActive(true);
        var dialog = Make("Dialog").AddComponent<Dialog>();
        dialog.SetMessage("Sure?");
        dialog.SetPositiveButton("OK");
        dialog.SetNegativeButton("Cancel");
        dialog.Show(true);
        Host.Step();
        Assert.NotNull(typeof(Dialog).GetField("str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog));
        // The button row lies 50 px below screen centre. With two buttons, OK is pressed 65 px
        // left of centre and Cancel 40 px right of it.
        float buttonsY = Screen.height / 2 - 50;
        // hold keeps the pointer down across frames. A button reads pressed only while held, and
        // the state clears one frame after Release.
        Host.Press(Screen.width / 2 - 65, buttonsY, null, hold: true);
        Host.Run(0.1f);
        Assert.True(dialog.IsOkPressed());
        Assert.False(dialog.IsCancelPressed());
        Host.Release();
        Host.Step();
        Assert.False(dialog.IsOkPressed());
        Host.Press(Screen.width / 2 + 40, buttonsY, null, hold: true);
        Host.Step();
        Assert.True(dialog.IsCancelPressed());
        Host.Release();
        Host.Step();
        Assert.False(dialog.IsCancelPressed());
    }

    [Fact]
    public void Dialog_with_only_ok_centres_it_and_without_strings_logs_the_error()
    {
        // Console.Error is redirected to capture the log and restored in finally, so a failing
        // assert cannot leave later tests writing into this StringWriter.
        var log = new StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(log);
        try
        {
            var dialog = Make("Dialog").AddComponent<Dialog>();
            dialog.SetPositiveButton("OK");
            dialog.Show(true);
            // With only a positive button, OK sits at the centre: a one-off press there registers,
            // while a press at the two-button OK position does not.
            Host.Press(Screen.width / 2, Screen.height / 2 - 50);
            Host.Step();
            Assert.True(dialog.IsOkPressed());
            Host.Step();
            Host.Press(Screen.width / 2 - 65, Screen.height / 2 - 50);
            Host.Step();
            Assert.False(dialog.IsOkPressed());
        }
        finally { System.Console.SetError(stderr); }
        // No XmlLector exists in this test, so the dialog is expected to write this text to
        // stderr.
        Assert.Contains("AGREGA LAS TRADUCCIONES", log.ToString());
    }
}
