// The scene that the engine would load, built in code: the objects and prefabs that the game's
// scripts look up, with their inspector fields. Art (textures, sounds, sprites) is blank placeholders.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class Scene
{
    /// <summary>
    /// Eight colours. Build makes one ball prefab per colour, in the same order, so
    /// bolasColoresPrefabs[i] matches coloresBolas[i].
    /// </summary>
    static readonly Color32[] BallColours =
    {
        new Color32(220, 30, 30, 255), new Color32(30, 200, 60, 255), new Color32(40, 80, 230, 255), new Color32(240, 220, 30, 255),
        new Color32(200, 40, 200, 255), new Color32(30, 210, 220, 255), new Color32(250, 140, 20, 255), new Color32(140, 60, 230, 255),
    };

    /// <summary>
    /// Reads the "strings.xml" resource embedded in the assembly that holds Main. If the resource
    /// is absent, GetManifestResourceStream gives null and the StreamReader constructor throws.
    /// </summary>
    public static TextAsset Strings()
    {
        using var reader = new StreamReader(typeof(Main).Assembly.GetManifestResourceStream("strings.xml"));
        return new TextAsset(reader.ReadToEnd());
    }

    /// <summary>
    /// Root objects waiting to be activated. Prefab takes its object back out, and Build activates
    /// all that remain at its end.
    /// </summary>
    static readonly List<GameObject> sleeping = new List<GameObject>();

    /// <summary>An object; a root one is built inactive, so that its fields are set before its Awake.</summary>
    static GameObject Make(string name, GameObject parent = null, string tag = null, Vector3 position = default)
    {
        var g = new GameObject(name);
        // Only roots are held back inactive. A child is attached under its parent and is not
        // listed.
        if (parent == null) { g.SetActive(false); sleeping.Add(g); }
        else g.transform.parent = parent.transform;
        // Set after parenting, so for a child the position is relative to its parent.
        g.transform.localPosition = position;
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>
    /// Host.Prefab takes the object out of the scene as a template. It is then dropped from
    /// sleeping and activated here, because Build's final loop no longer reaches it.
    /// </summary>
    static GameObject Prefab(string name, Vector3 position = default)
    {
        var g = Host.Prefab(Make(name, null, null, position));
        sleeping.Remove(g);
        g.SetActive(true);
        return g;
    }

    /// <summary>
    /// An asset with only a name. For clips, that name is what the host's sound log records for
    /// PlayOneShot.
    /// </summary>
    static T Named<T>(string name) where T : Object, new() => new T { name = name };

    /// <summary>
    /// Without a parent the body is a prefab; with one it is a child. The tag is set here because
    /// Prefab passes no tag to Make.
    /// </summary>
    static GameObject Body(string name, GameObject parent = null, string tag = null)
    {
        var g = parent == null ? Prefab(name) : Make(name, parent);
        if (tag != null) g.tag = tag;
        g.AddComponent<Renderer>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        return g;
    }

    /// <summary>
    /// The text defaults to "", and Program.Print does not print a new empty label. Such a label
    /// first appears once a script gives it text.
    /// </summary>
    static TextMesh Label(string name, GameObject parent, string text = "")
    {
        var t = Make(name, parent).AddComponent<TextMesh>();
        t.text = text;
        return t;
    }

    static Text UiText(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// A prefab tagged "BolaCristal". Its Bola points at the shared score-text prefab. Each ball
    /// gets its own five children, Trozo0 to Trozo4, which start inactive with their renderers off.
    /// </summary>
    static GameObject Ball(string name, TextMesh points)
    {
        var ball = Body(name, null, "BolaCristal");
        ball.AddComponent<AudioSource>();
        var bola = ball.AddComponent<Bola>();
        bola.textMeshPrefab = points;
        bola.colorPuntos = Color.white;
        bola.cristal = Named<AudioClip>("Cristal");
        bola.choqueCristal = Named<AudioClip>("ChoqueCristal");
        for (int i = 0; i < 5; i++)
        {
            var piece = Body("Trozo" + i, ball);
            piece.SetActive(false);
            piece.renderer.enabled = false;
            piece.AddComponent<Trozo>().destroyAfterTime = true;
        }
        return ball;
    }

    /// <summary>Builds the scene into the stand-in engine; the game starts on the next frame.</summary>
    public static void Build()
    {
        // One TextAsset is read and shared by XmlLector and HS_Controller. Strings, Sound and the
        // camera are activated as soon as their fields are set; the other roots wait for the final
        // loop.
        var strings = Strings();
        var stringsObject = Make("Strings");
        stringsObject.AddComponent<XmlLector>().dictionary = strings;
        stringsObject.SetActive(true);

        var soundObject = Make("Sound");
        var sound = soundObject.AddComponent<Sound>();
        sound.sound_on_texture = Named<Texture>("SoundOn");
        sound.sound_off_texture = Named<Texture>("SoundOff");
        soundObject.SetActive(true);

        // The name-entry dialog template handed to HS_Controller. Its Panel has an Animator, so
        // Program.Hidden keeps its texts out of the output until that Animator's "Show" bool is
        // set.
        var inputDialog = Prefab("InputDialog");
        var panel = Make("Panel", inputDialog);
        panel.AddComponent<Animator>();
        UiText("Text", panel);
        var field = Make("InputField", panel);
        field.AddComponent<InputField>();
        UiText("Placeholder", field);
        Make("Positive_button", panel).AddComponent<Button>();

        // The MainCamera tag is what Camera.main searches for.
        var camera = Make("Main Camera", null, "MainCamera", new Vector3(10, 955, -1000));
        camera.AddComponent<Camera>();
        var scores = camera.AddComponent<HS_Controller>();
        scores.dictionary = strings;
        scores.input_dialog_prefab = inputDialog;
        camera.SetActive(true);

        var menuPrefab = Prefab("Menu", new Vector3(10, 900, -450));
        Make("LuzMenu", menuPrefab).AddComponent<Light>().intensity = 0.35f;
        // Kinematic, so neither gravity nor AddForce moves the button.
        Body("BotonJugar", menuPrefab, "BotonJugar").rigidbody.isKinematic = true;
        Label("BotonTextoPlay", menuPrefab);
        Label("Titulo", menuPrefab).gameObject.AddComponent<PantallaPuertaMenu>();
        // A scene copy of the Menu template, renamed "Menu" so that lookups by that name find it.
        Object.Instantiate(menuPrefab, menuPrefab.transform.position, Quaternion.identity).name = "Menu";

        // Builds a prefab with a renderer. It serves the menu doors and the alarm doors alike.
        GameObject Door(string name, Vector3 at) { var d = Prefab(name, at); d.AddComponent<Renderer>(); return d; }
        var leftDoor = Door("PuertaIzquierdaMenu", new Vector3(-247, 897.3318f, -304));
        var rightDoor = Door("PuertaDerechaMenu", new Vector3(250.6021f, 897.3318f, -304));
        // Plain scene roots, not prefabs, so they remain findable by name.
        foreach (var wall in new[] { "ParedDerecha_platform", "ParedIzquierda_platform", "ParedFrontal_platform", "ParedTrasera_platform" })
            Make(wall).AddComponent<Renderer>();
        Make("TopeDelanteLanzadera", null, "TopeDelanteLanzadera").AddComponent<Collider>();

        var compuertaScore = Prefab("CompuertaScore", new Vector3(-1.357552f, 1286.045f, 307.5289f));
        Label("DangerText3D", compuertaScore);
        var game = Prefab("ObjetosJuego");
        // These labels start at "0", so they print once their parent is instantiated. The sign
        // labels start empty and print only when given text.
        foreach (var name in new[] { "BolasPerdidasText", "BolasVisiblesText", "3DScore" }) Label(name, game, "0");
        foreach (var name in new[] { "3DCartelScore", "BolasPerdidasCartelText", "BolasVisiblesCartelText" }) Label(name, game);
        Make("LuzVerde", game).AddComponent<Light>().enabled = false;
        Make("LuzRoja", game).AddComponent<Light>().enabled = false;
        var alarmLight = Make("Luz alarma", game);
        alarmLight.AddComponent<Light>().enabled = false;
        alarmLight.AddComponent<Rotate>().rotation = new Vector3(0, 8, 0);
        Make("BombillaLuzRoja", game).AddComponent<Renderer>();
        Make("BombillaLuzVerde", game).AddComponent<Renderer>();

        // One score-text prefab, with fading, shared by every ball.
        var points = Prefab("TextoPuntos").AddComponent<TextMesh>();
        points.gameObject.AddComponent<FadeTextMesh>();
        var next = Body("BolaProxima");
        next.AddComponent<BolaProxima>();

        var backdrop = Prefab("FondoNegro");
        // Backdrop and dialog start fully transparent (alpha 0).
        backdrop.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        var dialog = Prefab("DialogoPausa");
        dialog.AddComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        var dialog3D = dialog.AddComponent<Dialog3D>();
        dialog3D.backGroundAlphaBlackPrefab = backdrop;
        dialog3D.colorBotonOn = new Color(1, 0.8f, 0.2f);
        Body("BotonMenuDialogo", dialog, "BotonMenu").rigidbody.isKinematic = true;
        Body("BotonContinuarDialogo", dialog, "BotonContinuar").rigidbody.isKinematic = true;
        Label("BotonTextoMenu", dialog).color = new Color(1, 1, 1, 0);
        Label("BotonTextoContinuar", dialog).color = new Color(1, 1, 1, 0);

        // The Canvas stays in the scene. TextToNextLevel and PanelNewLevel carry Animators, so
        // their texts are hidden until "Show" is set. GameOver and ButtonOkGameOver start
        // inactive, so "GAME OVER" prints only once a script activates it.
        var canvas = Make("Canvas");
        var toNextLevel = UiText("TextToNextLevel", canvas);
        toNextLevel.gameObject.AddComponent<Animator>();
        var levelPanel = Make("PanelNewLevel", canvas);
        levelPanel.AddComponent<Animator>();
        var gameOver = Make("GameOver", canvas);
        UiText("GameOverText", gameOver).text = "GAME OVER";
        gameOver.SetActive(false);
        var okGameOver = Make("ButtonOkGameOver", canvas);
        okGameOver.SetActive(false);
        var countDown = Make("CountDownAlarm");
        countDown.AddComponent<GUIText>();

        // Each source sits on a root named after it, so Play logs that name.
        AudioSource Source(string name) => Make(name).AddComponent<AudioSource>();
        var script = Make("Script");
        script.AddComponent<AudioSource>();
        var main = script.AddComponent<Main>();
        main.coloresBolas = BallColours;
        main.bolasColoresPrefabs = new GameObject[BallColours.Length];
        // Ball prefabs named BolaCristal0 to BolaCristal7, one per colour.
        for (int i = 0; i < BallColours.Length; i++) main.bolasColoresPrefabs[i] = Ball("BolaCristal" + i, points);
        main.bolaMultiColorPrefab = Ball("BolaCristalMultiColor", points);
        // Added after Ball, so the multicolour ball holds both Bola and BolaMultiColor.
        main.bolaMultiColorPrefab.AddComponent<BolaMultiColor>();
        // A bare prefab, without the body parts or pieces of the coloured balls.
        main.bolaCristalPrefab = Prefab("BolaCristal");
        main.bolaProximaPrefab = next;
        main.menuPrefab = menuPrefab;
        // The opening doors are scene copies of the menu door templates. Renderer.Copied gives
        // each copy a material of its own.
        main.puertaIzqIni = (GameObject)Object.Instantiate(leftDoor, leftDoor.transform.position, Quaternion.identity);
        main.puertaDerIni = (GameObject)Object.Instantiate(rightDoor, rightDoor.transform.position, Quaternion.identity);
        main.puertaIzqMenuPrefab = leftDoor;
        main.puertaDerMenuPrefab = rightDoor;
        main.compuertaScorePrefab = compuertaScore;
        main.objetosJuegoPrefab = game;
        main.compuertaPrefab = Prefab("Compuerta", new Vector3(-2.701248f, 288.7178f, 31.31263f));
        main.compuertaLanzaderaPrefab = Prefab("CompuertaLanzadera", new Vector3(-506.7229f, 368.3373f, 32.71796f));
        main.compuertaLanzaderaProxBolasPrefab = Prefab("CompuertaLanzaderaProxBolas", new Vector3(487.459f, 1312.502f, 33.72693f));
        main.compuertaAlarmaIzqPrefab = Door("CompuertaAlarmaIzq", new Vector3(-522.1578f, 38.22827f, 15.41455f));
        main.compuertaAlarmaDerPrefab = Door("CompuertaAlarmaDer", new Vector3(510.5326f, 38.22827f, 15.41455f));
        main.dialogoPrefab = dialog;
        main.textCountDownAlarm = countDown;
        main.musica = Source("Musica");
        main.musicaMenu = Source("MusicaMenu");
        main.finCierreAroMenu = Source("FinCierreAroMenu");
        main.electricDoor = Source("ElectricDoor");
        main.cierrePuerta = Named<AudioClip>("CierrePuerta");
        main.alarma = Named<AudioClip>("Alarma");
        main.coloresButtonPlay = new[] { Color.white, Color.green, new Color(0.2f, 0.6f, 1f) };
        main.colorRojoApagado = new Color(0.3f, 0, 0);
        main.colorVerdeApagado = new Color(0, 0.3f, 0);
        main.colors_next_levels = new[] { new Color32(90, 160, 230, 255), new Color32(230, 120, 90, 255), new Color32(140, 220, 120, 255) };
        // Six named sprites, Ball0 to Ball5.
        main.sprites_balls = new Sprite[6];
        for (int i = 0; i < 6; i++) main.sprites_balls[i] = Named<Sprite>("Ball" + i);
        main.text_to_next_level = toNextLevel;
        main.panel_new_level = levelPanel;
        main.text_new_level = UiText("TextNewLevel", levelPanel);
        main.text_starting_level = UiText("TextStartingLevel", levelPanel);
        main.power_unblocked = UiText("PowerUnblocked", levelPanel);
        main.image_ball_ui = Make("ImageBall", levelPanel).AddComponent<Image>();
        main.image_ball_ui.color = new Color(1, 1, 1, 0);
        main.game_over = gameOver;
        main.button_ok_game_over = okGameOver.AddComponent<Button>();

        Make("AdmobAdListener").AddComponent<AdmobAdListener>();
        // Removed before the loop, so the count-down object stays inactive and out of the output
        // until a script activates it.
        sleeping.Remove(countDown);
        foreach (var g in sleeping) g.SetActive(true);
        // sleeping is static, so clearing it lets a later Build start empty.
        sleeping.Clear();
    }
}
