/// <summary>
/// Runs a 3D ball-shooting game from one component through four phases: a splash pause, a menu with
/// a physical Play button, a camera glide into the play cube, and a glide back to the menu when a
/// round ends. Pressing Play starts a set of repeating timers that drop coloured balls into the
/// cube, count the score, check for game over, run the alarm countdown, refill the launcher and
/// open the start gate. Each frame, Update lerps gates, doors and the camera toward stored world
/// positions. The flags jugar, pausa, moverCamara, volverAmenu and inMenu together choose which
/// phase Update runs, while counters, colours and text meshes shared with the ball scripts live in
/// Globals. OnMenuDialogTouch ends a round: it cancels the timers, resets the level state, and
/// either starts a record check or sends the camera back to the menu.
/// </summary>
[System.Serializable]public class Main : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static string GAME_PREFS_SOUND = "Game_NorleTec_BubbleShooter3D_State_Sound";
    [System.NonSerialized]
    public static string GAME_PREFS_RECORD_YOU_POINTS= "Game_Bubble_Shooter_Record_you_points";

    /// <summary>
    /// One material is built per ball colour in Start and assigned to the matching prefab. The
    /// array is then set to null, so only the prefabs keep the materials.
    /// </summary>
    private UnityEngine.Material[] materialesBolas;
    /// <summary>
    /// Indexed in step with Globals.coloresBolas. Start writes material i onto prefab i, and
    /// LanzarBolaAcubo indexes this array with GetRandomColor, whose result reaches 7 from level 20
    /// on. It therefore needs at least as many entries as there are colours, and eight for late
    /// levels.
    /// </summary>
    public UnityEngine.GameObject[] bolasColoresPrefabs;
    public UnityEngine.GameObject bolaMultiColorPrefab;
    public UnityEngine.AudioClip glassBreak;
    public UnityEngine.AudioClip lanzarBolaAudio;
    public UnityEngine.AudioClip choqueCristal;
    public UnityEngine.AudioSource musica;
    public UnityEngine.AudioSource musicaMenu;
    public UnityEngine.AudioClip cierrePuerta;
    public UnityEngine.AudioSource finCierreAroMenu;
    public UnityEngine.GUIText depurador;
    public UnityEngine.Texture texturaMaterialBola;
    public UnityEngine.Texture menu_texture;
    /// <summary>
    /// Seconds Update waits before ExitSplashScreen starts moving the camera. It is compared with
    /// currentSplashTime, which keeps its default 0, so the wait is measured from startup.
    /// </summary>
    private float splashTime = 3;
    private float currentSplashTime;
    /// <summary>
    /// Gap in seconds before the next preview ball is made multicoloured. It starts at 0, so the
    /// first preview ball created is multicoloured. After that InstanciarProximaBola re-rolls the
    /// gap with an integer Random.Range(10, 25), which gives 10 to 24 seconds.
    /// </summary>
    private float changeTimeMultiColor;
    private float currentTimeChangeMultiColor;
    /// <summary>
    /// Period of the UpdateScore timer. Each call moves the displayed score one point toward the
    /// real score, so a jump of 50 points counts up over about 50 calls.
    /// </summary>
    private float timeScore = (float)0.01;
    /// <summary>
    /// ContadorAlarma arms the alarm once Globals.bolasVisibles reaches this value. At 9 balls the
    /// alarm stays off; at 10 it arms.
    /// </summary>
    private int limiteBolasEnCubo = 10;
    /// <summary>
    /// CheckGameOver shows the game-over panel once Globals.bolasPerdidas reaches this count.
    /// </summary>
    private int limiteBolasPerdidas = 50;
    private float timeAlarm = (float)1;
    /// <summary>
    /// Counts down once per alarm tick while the alarm is armed. When it reaches 0 it stays there,
    /// and Update then slides the floor gates open. It is reset to timeIniCountDownAlarm whenever
    /// the alarm disarms.
    /// </summary>
    private int countDownAlarm;
    private int timeIniCountDownAlarm = 5;
    private bool alarmaActivada;
    private UnityEngine.Color[] randomColors;
    public UnityEngine.GameObject bolaCristalPrefab;
    private float timeInstantiate;
    private float currentTimeInstance;
    /// <summary>
    /// Starts true, so the drop, alarm and touch-to-fire paths stay idle until the camera reaches
    /// its play position and toGameToMenu clears it.
    /// </summary>
    private bool pausa = true;
    public UnityEngine.Color32[] coloresBolas;
    /// <summary>
    /// Queue of preview balls. Index 0 is the next ball LanzarBola fires, and each ball is tagged
    /// "BolaProxima" plus its index, renumbered after every shot. The list is set to null by
    /// DestruirBolas and recreated in DetectarToque before a round's timers start.
    /// </summary>
    private System.Collections.Generic.List<UnityEngine.GameObject> bolasEnlanzaderaArray;
    public UnityEngine.GameObject bolaProximaPrefab;
    private UnityEngine.Vector3 compuertaAbiertaPos;
    private UnityEngine.Vector3 compuertaCerradaPos;
    /// <summary>
    /// Open and closed positions for compuertaLanzadera. Update picks one each frame from
    /// Globals.lanzandoBolasEnCubo.
    /// </summary>
    private UnityEngine.Vector3 compuertaAbiertaBolas;
    private UnityEngine.Vector3 compuertaCerradaBolas;
    public UnityEngine.AudioSource electricDoor;
    public UnityEngine.TextMesh score3D;
    private UnityEngine.GameObject compuertaLanzadera;
    private bool instanciando;
    /// <summary>
    /// Counts balls spawned in the current LanzarBolaAcubo burst. It is reset to 0 at the start of
    /// each burst.
    /// </summary>
    public int bolasInstanciadas;
    /// <summary>
    /// Balls per drop burst. It starts at 1 and UpdateDifficulty raises it at levels 2, 5, 10 and
    /// 20, so from level 20 on each burst spawns 5 balls. OnMenuDialogTouch resets it to 1.
    /// </summary>
    private int bolasAinstanciar;
    private bool abriendoCompuerta;
    private UnityEngine.GameObject compuertaLanzaderaProxBolas;
    private UnityEngine.Vector3 compuertaAbiertaLanzaderaProxBolas;
    private UnityEngine.Vector3 compuertaCerradaLanzaderaProxBolas;
    private UnityEngine.GameObject compuertaAlarmaIzq;
    private UnityEngine.GameObject compuertaAlarmaDer;
    private UnityEngine.Vector3 compuertaAbiertaSueloIzq;
    private UnityEngine.Vector3 compuertaAbiertaSueloDer;
    private UnityEngine.Vector3 compuertaCerradaSueloIzq;
    private UnityEngine.Vector3 compuertaCerradaSueloDer;
    private UnityEngine.Vector3 compuertaAbiertaScore;
    private UnityEngine.Vector3 compuertaCerradaScore;
    /// <summary>
    /// Main start gate. While it exists, StartGame keeps retrying and LlenarLanzadera adds nothing.
    /// MoverCompuertas destroys it once it slides past x -976.7 during play, and toGameToMenu
    /// recreates it on the way back to the menu.
    /// </summary>
    private UnityEngine.GameObject compuerta;
    public UnityEngine.GameObject compuertaPrefab;
    public UnityEngine.GameObject compuertaScorePrefab;
    public UnityEngine.GameObject compuertaLanzaderaPrefab;
    public UnityEngine.GameObject compuertaLanzaderaProxBolasPrefab;
    public UnityEngine.GameObject compuertaAlarmaIzqPrefab;
    public UnityEngine.GameObject compuertaAlarmaDerPrefab;
    public UnityEngine.AudioClip alarma;
    private UnityEngine.Light luzAlarma;
    private UnityEngine.GameObject bombillaLuzVerde;
    private UnityEngine.GameObject bombillaLuzRoja;
    private UnityEngine.Light luzVerde;
    private UnityEngine.Light luzRoja;
    public UnityEngine.Color colorRojoApagado;
    public UnityEngine.Color colorVerdeApagado;
    public UnityEngine.GameObject compuertaScore;
    /// <summary>
    /// True only while a round is being played, from the camera reaching its play position until
    /// IrAmenu. It enables the play branch of Update, touch firing and score counting.
    /// </summary>
    private bool jugar;
    private bool puertaReproducida;
    public UnityEngine.TextMesh buttonTextPlay;
    public UnityEngine.TextMesh buttonTextExit;
    /// <summary>
    /// True while the camera is gliding in either direction. Together with volverAmenu it selects
    /// the direction in Update.
    /// </summary>
    private bool moverCamara;
    private UnityEngine.Vector3 posCamaraEnJuego;
    private UnityEngine.Vector3 posPuertaIniIzqCerrada;
    private UnityEngine.Vector3 posPuertaIniDerCerrada;
    private UnityEngine.Vector3 posPuertaIniIzqAbierta;
    private UnityEngine.Vector3 posPuertaIniDerAbierta;
    public UnityEngine.GameObject puertaIzqIni;
    public UnityEngine.GameObject puertaDerIni;
    public UnityEngine.GameObject humoPuertaIni;
    public UnityEngine.GameObject botonTextPlay;
    public UnityEngine.GameObject botonTextExit;
    public UnityEngine.GameObject fondoBotonesMenu;
    public UnityEngine.GameObject menuPrefab;
    private UnityEngine.GameObject menu;
    public UnityEngine.GameObject paredesJuegoPrefab;
    public UnityEngine.GameObject objetosJuegoPrefab;
    private UnityEngine.GameObject objetosJuego;
    private bool splashScreen;
    private UnityEngine.Vector3 posCamaraMenu;
    public UnityEngine.TextMesh textoPersonal3D;
    public UnityEngine.Texture fondoDialogo;
    public UnityEngine.GameObject dialogoPrefab;
    private UnityEngine.GameObject dialogo;
    public UnityEngine.GameObject botonMenuDialogo;
    public UnityEngine.GameObject botonContinuarDialogo;
    /// <summary>
    /// True while the menu is the active screen. OnMenuButton quits the app from this state, and
    /// DetectarToque only accepts Play while it is set.
    /// </summary>
    private bool inMenu;
    /// <summary>
    /// Set by IrAmenu and cleared when the menu doors finish closing. While it is set, gates close
    /// instead of open, and the Escape handler quits.
    /// </summary>
    private bool volverAmenu;
    public UnityEngine.GameObject puertaIzqMenuPrefab;
    public UnityEngine.GameObject puertaDerMenuPrefab;
    private UnityEngine.Light luzMenu;
    private bool abrirPuerta;
    private bool cerrarPuerta;
    private bool cerrarAroGrande;
    private bool cerrarAroChico;
    private string url="http://highscore.example";
    /// <summary>
    /// DetectarToque uses index 2 as the pressed colour of the Play button, so at least three
    /// entries are needed.
    /// </summary>
    public UnityEngine.Color[] coloresButtonPlay;
    /// <summary>
    /// Latches after the first Play press so repeated taps during the 0.4 s wait and the glide
    /// cannot start a second set of timers.
    /// </summary>
    private bool buttonPlayActive;
    private UnityEngine.GameObject buttonPlay;
    private Sound scriptSound;
    private HS_Controller highscoreScript;
    private bool mostrarCampoTexto;
    private XmlLector str;
    private string defaultText;
    public UnityEngine.GUISkin guiSkin;
    public UnityEngine.GUISkin button_image_skin;
    public UnityEngine.AudioSource botonClick;
    private UnityEngine.Quaternion rotationButtonPlay;
    public UnityEngine.GameObject textCountDownAlarm;
    public bool musicaMenuIniciada;
    private UnityEngine.Vector3 iniPosButtonPlay;
    private bool iphone;
    private bool wp8;
    private UnityEngine.Rect button_menu_rect;
    private int sizeButton;
    private bool testInEditor;
    private bool checking_highscore;
    public UnityEngine.UI.Button back_button;
    private int count_shows;
    public UnityEngine.GameObject game_over;
    public UnityEngine.UI.Button button_ok_game_over;
    private int accumulate_points;
    public UnityEngine.GameObject panel_new_level;
    public UnityEngine.UI.Text text_new_level;
    public UnityEngine.UI.Text text_starting_level;
    public UnityEngine.UI.Text text_to_next_level;
    public UnityEngine.UI.Text text_current_level;
    /// <summary>
    /// Level of the current round. It is read by GetRandomColor to widen the colour range, raised
    /// by UpdateDifficulty and reset to 1 when a round ends.
    /// </summary>
    private int current_level = 1;
    private bool mostrando_new_level;
    /// <summary>
    /// Seconds left on the level-up countdown panel. It starts at 5 and ContadorNewLevel steps it
    /// down each second.
    /// </summary>
    private int count_new_level = 5;
    /// <summary>
    /// Latched by UpdateDifficulty and cleared by HideDialogNewLevel or OnMenuDialogTouch.
    /// </summary>
    private bool updating_difficulty;
    /// <summary>
    /// One entry is picked at random to tint the cube walls and alarm gates after each level-up, so
    /// it must not be empty.
    /// </summary>
    public UnityEngine.Color32[] colors_next_levels;
    /// <summary>
    /// Icons shown when a level unlocks a ball. UpdateDifficulty reads indices 0 to 5 at levels 3,
    /// 6, 10, 12, 16 and 20, so six entries are needed.
    /// </summary>
    public UnityEngine.Sprite[] sprites_balls;
    public UnityEngine.UI.Image image_ball_ui;
    public UnityEngine.UI.Text power_unblocked;

    public virtual void  Awake() {
  }
    
    public virtual void  Start() {
        // Sets the level-and-points line to level 1 with the remaining points,
        // Globals.points_to_next_level minus Globals.acumulate_points.
        this.current_level = 1;
        this.text_to_next_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level + ". " + XmlLector.GetString("points_to_next", "points to next level", false) + ": " + (Globals.points_to_next_level - Globals.acumulate_points);
        ((UnityEngine.Events.UnityEvent) this.button_ok_game_over.onClick).AddListener(new UnityEngine.Events.UnityAction(((Main) this).OnClickGameOver));
        this.testInEditor = Globals.TestingInEditor();
        // The material array is sized from the inspector colours here, because the next steps move
        // those colours into Globals and clear this field.
        this.materialesBolas = new UnityEngine.Material[this.coloresBolas.Length];
        this.str = (XmlLector) UnityEngine.GameObject.Find("Strings").GetComponent(typeof(XmlLector));
        this.highscoreScript = (HS_Controller) ((UnityEngine.Component) ((UnityEngine.Component) UnityEngine.Camera.main).camera).GetComponent(typeof(HS_Controller));
        this.scriptSound = (Sound) UnityEngine.GameObject.Find("Sound").GetComponent(typeof(Sound));
        this.inMenu = true;
        this.menu = UnityEngine.GameObject.Find("Menu");
        this.buttonPlay = UnityEngine.GameObject.Find("BotonJugar");
        this.iniPosButtonPlay = this.buttonPlay.transform.localPosition;
        this.rotationButtonPlay = this.buttonPlay.transform.rotation;
        UnityEngine.TextMesh textMesh = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("BotonTextoPlay").GetComponent(typeof(UnityEngine.TextMesh)));
        textMesh.text = XmlLector.GetString("play", "Play", false);
        textMesh = null;
        // From here on, every colour lookup in this class reads Globals.coloresBolas, which is the
        // array the loop below walks.
        Globals.coloresBolas = this.coloresBolas;
        this.coloresBolas = null;
        // Five fixed velocity vectors are stored in Globals. This class only writes them.
        Globals.vel = new UnityEngine.Vector3[5];
        Globals.vel[0] = new UnityEngine.Vector3(-400, 500, 200);
        Globals.vel[1] = new UnityEngine.Vector3(300, 600, -100);
        Globals.vel[2] = new UnityEngine.Vector3(-300, 400, 300);
        Globals.vel[3] = new UnityEngine.Vector3(300, 400, 100);
        Globals.vel[4] = new UnityEngine.Vector3(-300, 400, -300);
        this.luzMenu = (UnityEngine.Light) UnityEngine.GameObject.Find("LuzMenu").GetComponent(typeof(UnityEngine.Light));
        // Camera, door and gate positions in world units. Each open/closed pair is a lerp target
        // for Update, MoverCompuertas and toGameToMenu.
        this.posCamaraMenu = new UnityEngine.Vector3((short) 10, (short) 955, (float) - 698.86);
        this.posCamaraEnJuego = new UnityEngine.Vector3((short) 0, (short) 1150, (short) 85);
        this.posPuertaIniIzqCerrada = new UnityEngine.Vector3((short) - 247, (float) 897.3318, (short) - 304);
        this.posPuertaIniIzqAbierta = new UnityEngine.Vector3((float) - 743.3756, (float) 897.3318, (short) - 304);
        this.posPuertaIniDerCerrada = new UnityEngine.Vector3((float) 250.6021, (float) 897.3318, (short) - 304);
        this.posPuertaIniDerAbierta = new UnityEngine.Vector3((short) 752, (float) 897.3318, (short) - 304);
        this.compuertaAbiertaPos = new UnityEngine.Vector3((short) - 1022, (float) 288.7178, (float) 31.31263);
        this.compuertaCerradaPos = new UnityEngine.Vector3((float) - 2.701248, (float) 288.7178, (float) 31.31263);
        this.compuertaAbiertaBolas = new UnityEngine.Vector3((float) - 506.7229, (float) 368.3373, (float) 139.7341);
        this.compuertaCerradaBolas = new UnityEngine.Vector3((float) - 506.7229, (float) 368.3373, (float) 32.71796);
        this.compuertaAbiertaLanzaderaProxBolas = new UnityEngine.Vector3((float) 487.459, (short) 1490, (float) 33.72693);
        this.compuertaCerradaLanzaderaProxBolas = new UnityEngine.Vector3((float) 487.459, (float) 1312.502, (float) 33.72693);
        this.compuertaCerradaSueloIzq = new UnityEngine.Vector3((float) - 522.1578, (float) 38.22827, (float) 15.41455);
        this.compuertaCerradaSueloDer = new UnityEngine.Vector3((float) 510.5326, (float) 38.22827, (float) 15.41455);
        this.compuertaAbiertaSueloIzq = new UnityEngine.Vector3((float) - 1012.742, (float) 38.22827, (float) 15.41455);
        this.compuertaAbiertaSueloDer = new UnityEngine.Vector3((float) 1002.33, (float) 38.22827, (float) 15.41455);
        this.compuertaAbiertaScore = new UnityEngine.Vector3((float) - 1.357552, (short) 1920, (float) 307.5289);
        this.compuertaCerradaScore = new UnityEngine.Vector3((float) - 1.357552, (float) 1286.045, (float) 307.5289);
        this.bolasEnlanzaderaArray = new System.Collections.Generic.List<UnityEngine.GameObject>();
        // First-level pace: one ball per burst, one burst every 5 seconds. UpdateDifficulty
        // changes both and OnMenuDialogTouch restores them.
        this.bolasAinstanciar = 1;
        this.timeInstantiate = 5;
        // Strong downward gravity to match a scene whose sizes run to hundreds of units.
        UnityEngine.Physics.gravity = new UnityEngine.Vector3((short) 0, (float) - 550, (short) 0);
        this.defaultText = XmlLector.GetString("your_name", "Your name", false);
        UnityEngine.Shader tempShader = UnityEngine.Shader.Find("Specular");
        UnityEngine.Debug.Log("colores bolas prefabs " + Globals.coloresBolas.Length);
        // For each colour, makes a Specular material with the shared texture and tint and puts it
        // on the prefab with the same index. The prefab array must be at least as long as the
        // colour list.
        for (int i = 0;
             i < Globals.coloresBolas.Length;
             i++)
        {
            this.materialesBolas[i] = new UnityEngine.Material(tempShader);
            this.materialesBolas[i].mainTexture = this.texturaMaterialBola;
            this.materialesBolas[i].color = (UnityEngine.Color) Globals.coloresBolas[i];
            this.bolasColoresPrefabs[i].renderer.material = this.materialesBolas[i];
        }
        // The multicolour prefab starts with the first colour's material.
        this.bolaMultiColorPrefab.renderer.material = this.materialesBolas[0];
        tempShader = null;
        this.materialesBolas = null;
        this.texturaMaterialBola = null;
        // The play area, counters and gates are built once behind the menu, so the Find calls
        // elsewhere can locate them before the first round.
        this.InstanciarJuego();
        this.wp8 = ((System.Enum) UnityEngine.Application.platform).Equals(UnityEngine.RuntimePlatform.WP8Player);
        this.iphone = ((System.Enum) UnityEngine.Application.platform).Equals(UnityEngine.RuntimePlatform.IPhonePlayer);
        // On iPhone an on-screen back button is shown and wired to OnMenuButton, the same handler
        // the Escape key uses.
        if (this.iphone)
        {
            ((UnityEngine.Component) this.back_button).gameObject.SetActive(true);
            ((UnityEngine.Events.UnityEvent) this.back_button.onClick).AddListener(new UnityEngine.Events.UnityAction(((Main) this).OnMenuButton));
        }
    }
    
    public virtual void  Update() {
        // Time is frozen while an interstitial shows. Otherwise it runs at normal speed unless the
        // pause dialog exists, because OpenCloseDialog keeps timeScale at 0 while that dialog is
        // open.
        if (Globals.mostrando_intersticial)
        {
            UnityEngine.Time.timeScale = 0;
        }
        else if (!((bool) this.dialogo))
        {
            UnityEngine.Time.timeScale = 1;
        }
        if (Globals.mostre_intersticial)
        {
            // Whole minutes since the last interstitial. The float difference is divided by 60 and
            // cast, so 150 s becomes 2.5 and then 2.
            Globals.lapsed_time_intersticial = ((int) ((UnityEngine.Time.time - Globals.last_intersticial_show) / 60));
        }
        this.sizeButton = (int) (UnityEngine.Screen.height / 4);
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
        {
            this.OnMenuButton();
        }
        // In the editor a left click stands in for a touch. On devices, every touch that began
        // this frame is handled, so two fingers landing together give two OnTouch calls.
        if (this.testInEditor)
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                this.OnTouch(UnityEngine.Input.mousePosition);
            }
        }
        else
        {
            for (int i = 0;
                 i < UnityEngine.Input.touchCount;
                 i++)
            {
                UnityEngine.Touch myTouch = UnityEngine.Input.GetTouch(i);
                if (myTouch.phase == UnityEngine.TouchPhase.Began)
                {
                    this.OnTouch((UnityEngine.Vector3) myTouch.position);
                }
            }
        }
        if (this.jugar)
        {
            // Audio stays paused while the pause dialog exists and resumes when it is gone.
            if (this.dialogo)
            {
                UnityEngine.AudioListener.pause = true;
            }
            else
            {
                UnityEngine.AudioListener.pause = false;
            }
            if (!this.pausa)
            {
                // volverAmenu is false during play, so this opens the gates. Once the main gate is
                // destroyed, only the launcher and score gates keep moving.
                this.MoverCompuertas(!this.volverAmenu);
                // The launcher gate slides open while balls are being dropped into the cube and
                // closes otherwise, moving 10% of the remaining distance per frame.
                this.Mover(this.compuertaLanzadera, !Globals.lanzandoBolasEnCubo ? this.compuertaCerradaBolas : this.compuertaAbiertaBolas, 0.1f);
                if (this.alarmaActivada)
                {
                    // The floor gates open only after the alarm countdown has reached 0. They stop
                    // moving once either gate is within 2 units of its open position.
                    if (this.countDownAlarm == 0 && !this.ObjetoEnPosicion(this.compuertaAlarmaIzq, this.compuertaAbiertaSueloIzq, 2) && !this.ObjetoEnPosicion(this.compuertaAlarmaDer, this.compuertaAbiertaSueloDer, 2))
                    {
                        this.MoversAlarma(this.compuertaAlarmaIzq, this.compuertaAlarmaDer, this.compuertaAbiertaSueloIzq, this.compuertaAbiertaSueloDer, 0.1f);
                    }
                }
                else if (!this.ObjetoEnPosicion(this.compuertaAlarmaIzq, this.compuertaCerradaSueloIzq, 1) && !this.ObjetoEnPosicion(this.compuertaAlarmaDer, this.compuertaCerradaSueloDer, 1))
                {
                    this.MoversAlarma(this.compuertaAlarmaIzq, this.compuertaAlarmaDer, this.compuertaCerradaSueloIzq, this.compuertaCerradaSueloDer, 0.1f);
                }
            }
        }
        else if (this.moverCamara)
        {
            if (this.volverAmenu)
            {
                // On the return trip, the start and score gates slide shut while the camera rises.
                // This stops once the menu doors close and inMenu is set again.
                this.toGameToMenu(false);
                if (!this.inMenu)
                {
                    this.MoverCompuertas(!this.volverAmenu);
                }
            }
            else
            {
                this.toGameToMenu(true);
            }
        }
        else
        {
            // During the splash, Update returns early until splashTime has passed. After that
            // ExitSplashScreen runs every frame, and the menu music starts once.
            if (UnityEngine.Time.time - this.currentSplashTime <= this.splashTime)
            {
                return ;
            }
            this.ExitSplashScreen();
            if (!this.musicaMenuIniciada)
            {
                this.musicaMenuIniciada = true;
                this.musicaMenu.Play();
            }
        }
    }
    
    /// <summary>
    /// Hides the game-over panel and its button, then ends the round with a record check.
    /// </summary>
    public virtual void  OnClickGameOver() {
        this.game_over.SetActive(false);
        ((UnityEngine.Component) this.button_ok_game_over).gameObject.SetActive(false);
        this.OnMenuDialogTouch(true);
    }
    
    /// <summary>
    /// Called every second from the Play press. Nothing happens until MoverCompuertas has destroyed
    /// the main gate. Then the menu music is swapped for the game music (unless returning), the
    /// green light comes on, the door sound stops, the level line is animated in, and the timer
    /// cancels itself so this runs once per round.
    /// </summary>
    public virtual void  StartGame() {
        if (this.compuerta == null)
        {
            if (!this.volverAmenu)
            {
                this.musicaMenu.Stop();
                this.musicaMenuIniciada = false;
                this.ReproducirMusica();
            }
            this.SetOnOffLight(true);
            if (this.electricDoor.isPlaying)
            {
                this.electricDoor.Stop();
            }
            UnityEngine.Animator anim = (UnityEngine.Animator) ((UnityEngine.Component) this.text_to_next_level).GetComponent(typeof(UnityEngine.Animator));
            anim.SetBool("Show", true);
            anim = null;
            this.CancelInvoke("StartGame");
        }
    }
    
    /// <summary>
    /// Runs 2.5 s after a level-up. An interstitial is shown only if at least
    /// Globals.interval_intersticial minutes have passed. The show time is recorded and the flag
    /// set so Update starts measuring the next gap.
    /// </summary>
    public virtual void  ShowIntervalIntersticial() {
        if (Globals.lapsed_time_intersticial >= Globals.interval_intersticial)
        {
            UnityEngine.Debug.Log("MOSTRE INTERSTICIAL");
            Globals.mostre_intersticial = true;
            AdmobAd.Instance().ShowInterstitialAd();
            Globals.last_intersticial_show = UnityEngine.Time.time;
            Globals.lapsed_time_intersticial = 0;
        }
    }
    
    /// <summary>
    /// Switches the alarm light and the countdown text together.
    /// </summary>
    public virtual void  OnOffAlarm(bool on) {
        ((UnityEngine.Behaviour) this.luzAlarma).enabled = on;
        this.textCountDownAlarm.gameObject.SetActive(on);
    }
    
    /// <summary>
    /// Alarm tick, once per second while not paused. Trace with 10 or more balls visible: the text
    /// shows 5 with a siren, then 4, then 3 with a siren, 2, 1 with a siren, then 0, where it
    /// stays. Dropping below the limit resets the count to 5. While the main gate is gone, the
    /// green light is off whenever the alarm is armed.
    /// </summary>
    public virtual void  ContadorAlarma() {
        if (!this.pausa)
        {
            this.alarmaActivada = Globals.bolasVisibles >= this.limiteBolasEnCubo;
            ((UnityEngine.Behaviour) this.luzAlarma).enabled = this.alarmaActivada;
            this.textCountDownAlarm.gameObject.SetActive(this.alarmaActivada);
            if (this.compuerta == null)
            {
                this.SetOnOffLight(!this.alarmaActivada);
            }
            if (this.alarmaActivada)
            {
                ((UnityEngine.GUIText) this.textCountDownAlarm.GetComponent(typeof(UnityEngine.GUIText))).text = string.Empty + this.countDownAlarm;
                if (this.countDownAlarm == 5 || this.countDownAlarm == 3 || this.countDownAlarm == 1)
                {
                    this.ReproducirAlarma();
                }
                if (this.countDownAlarm > 0)
                {
                    --this.countDownAlarm;
                }
            }
            else
            {
                this.countDownAlarm = this.timeIniCountDownAlarm;
            }
        }
    }
    
    public virtual void  CheckGameOver() {
        // Lost balls are checked every 2 s. Reaching 50 shows the game-over panel, whose OK button
        // leaves the run with a record check.
        if (Globals.bolasPerdidas >= this.limiteBolasPerdidas)
        {
            this.OnGameOver();
        }
    }
    
    /// <summary>
    /// Shows the panel and its OK button. CheckGameOver keeps calling this every 2 s while the
    /// limit holds, which only shows them again.
    /// </summary>
    public virtual void  OnGameOver() {
        this.game_over.SetActive(true);
        this.ActiveButtonGameOver();
    }
    
    public virtual void  ActiveButtonGameOver() {
        ((UnityEngine.Component) this.button_ok_game_over).gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Ignored while the level-up panel is showing. Opening freezes time and audio, spawns the
    /// dialog and hides the alarm. Closing undoes this and brings the alarm back if it is still
    /// armed. Either way, pausa follows the dialog state, and the ball scripts are disabled while
    /// the dialog is open.
    /// </summary>
    public virtual void  OpenCloseDialog(bool result) {
        if (!this.mostrando_new_level)
        {
            if (result)
            {
                UnityEngine.AudioListener.pause = true;
                UnityEngine.Time.timeScale = 0;
                this.dialogo = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.dialogoPrefab, this.dialogoPrefab.transform.position, this.dialogoPrefab.transform.rotation);
                this.OnOffAlarm(false);
            }
            else
            {
                UnityEngine.AudioListener.pause = false;
                UnityEngine.Time.timeScale = 1;
                UnityEngine.Object.DestroyObject(this.dialogo.gameObject);
                if (this.alarmaActivada)
                {
                    this.OnOffAlarm(true);
                }
            }
            this.pausa = result;
            this.OnOffScriptsBolas(!result);
        }
    }
    
    /// <summary>
    /// Recounts fired balls in play, skipping any left of x -453 or at or below y -16.64. The
    /// shared count and its text are written only when the recount differs.
    /// </summary>
    public virtual void  EnsureCountVisibleBalls() {
        int cont = 0;
        foreach (UnityEngine.GameObject bolaCristal in UnityEngine.GameObject.FindGameObjectsWithTag("BolaCristal"))
        {
            if (bolaCristal.transform.position.x < -453)
            {
                continue;
            }
            if (bolaCristal.transform.position.y <= -16.63873f)
            {
                continue;
            }
            ++cont;
        }
        if (cont != Globals.bolasVisibles)
        {
            Globals.bolasVisibles = cont;
            if (Globals.textoBolasVisibles != null)
            {
                Globals.textoBolasVisibles.text = string.Empty + Globals.bolasVisibles;
            }
        }
    }
    
    /// <summary>
    /// Enables or disables the Bola and BolaProxima behaviours on objects with exactly these two
    /// tags.
    /// </summary>
    public virtual void  OnOffScriptsBolas(bool on) {
        foreach (UnityEngine.GameObject bolasCristal in UnityEngine.GameObject.FindGameObjectsWithTag("BolaCristal"))
        {
            ((UnityEngine.Behaviour) ((Bola) bolasCristal.GetComponent(typeof(Bola)))).enabled = on;
        }
        foreach (UnityEngine.GameObject proximasBolas in UnityEngine.GameObject.FindGameObjectsWithTag("BolaProxima"))
        {
            ((UnityEngine.Behaviour) ((BolaProxima) proximasBolas.GetComponent(typeof(BolaProxima)))).enabled = on;
        }
    }
    
    /// <summary>
    /// Moves the displayed score one point per call toward Globals.puntos, and never counts below 0
    /// when going down. Example: real score 3, shown 0, so the next calls show 1, 2, 3 and then
    /// stop.
    /// </summary>
    public virtual void  UpdateScore() {
        if (this.jugar)
        {
            if (Globals.puntosTemp >= Globals.puntos)
            {
                if (Globals.puntosTemp > Globals.puntos && Globals.puntosTemp > 0)
                {
                    --Globals.puntosTemp;
                    this.score3D.text = string.Empty + Globals.puntosTemp;
                }
            }
            else
            {
                ++Globals.puntosTemp;
                this.score3D.text = string.Empty + Globals.puntosTemp;
            }
        }
    }
    
    /// <summary>
    /// Glides the camera from the splash view to the menu view, closing 5% of the remaining gap
    /// each frame (1000 units, then 950, then 902.5), and stops within 20 units. The step is per
    /// frame, so speed depends on frame rate.
    /// </summary>
    public virtual void  ExitSplashScreen() {
        if (!this.moverCamara && !this.ObjetoEnPosicion(((UnityEngine.Component) UnityEngine.Camera.main).gameObject, this.posCamaraMenu, 20))
        {
            this.Mover(((UnityEngine.Component) UnityEngine.Camera.main).gameObject, this.posCamaraMenu, 0.05f);
        }
    }
    
    /// <summary>
    /// During unpaused play with no dialog, a touch fires a ball unless it lands on the sound
    /// button or the menu button. The rect checks flip Y because input has its origin at the bottom
    /// while GUI rects have it at the top. In any other state, the touch is tested against 3D
    /// buttons by DetectarToque.
    /// </summary>
    public virtual void  OnTouch(UnityEngine.Vector3 pos) {
        if (this.jugar && !this.pausa)
        {
            if (this.dialogo == null)
            {
                if (!this.scriptSound.GetButtonSoundRect().Contains(new UnityEngine.Vector2(pos.x, UnityEngine.Screen.height - pos.y)))
                {
                    if (!this.button_menu_rect.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)))
                    {
                        this.LanzarBola(pos);
                    }
                }
            }
            else
            {
                this.StartCoroutine_Auto(this.DetectarToque(pos));
            }
        }
        else
        {
            this.StartCoroutine_Auto(this.DetectarToque(pos));
        }
    }
    
    public virtual void  OnGUI() {
    }
    
    /// <summary>
    /// Back or Escape, checked in priority order. While returning to the menu, it quits. While
    /// gliding into the game, it resets the Play button and ends the round with a record check. In
    /// the menu, it quits. During play, it toggles the pause dialog unless a cancelable highscore
    /// dialog is showing.
    /// </summary>
    public virtual void  OnMenuButton() {
        if (this.volverAmenu)
        {
            this.Salir();
        }
        else if (this.moverCamara)
        {
            this.buttonPlay.transform.localPosition = this.iniPosButtonPlay;
            this.OnMenuDialogTouch(true);
        }
        else if (this.inMenu)
        {
            this.Salir();
        }
        else if (!this.highscoreScript.Showing_cancelable_dialog())
        {
            this.OpenCloseDialog(this.dialogo == null);
        }
    }
    
    /// <summary>
    /// Starts the return glide and plays the gate sound.
    /// </summary>
    public virtual void  Amenu() {
        this.IrAmenu();
        this.ReproducirCompuerta();
    }
    
    /// <summary>
    /// Takes the in-play count from the number of objects tagged BolaCristalVisible.
    /// </summary>
    public virtual void  ContarBolasVisibles() {
        if (this.jugar && !this.pausa)
        {
            Globals.bolasVisibles = ((System.Array) UnityEngine.GameObject.FindGameObjectsWithTag("BolaCristalVisible")).Length;
            Globals.textoBolasVisibles.text = string.Empty + Globals.bolasVisibles;
        }
    }
    
    /// <summary>
    /// Draws the text twice: in black offset by one pixel down and right, then in the given colour
    /// on top. The shared skin's label colour is left set to the given colour.
    /// </summary>
    public virtual void  GUILabelWithShadow(UnityEngine.Color color, UnityEngine.Rect rect, string str) {
        UnityEngine.GUI.skin.label.normal.textColor = UnityEngine.Color.black;
        UnityEngine.GUI.Label(new UnityEngine.Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), str);
        UnityEngine.GUI.skin.label.normal.textColor = color;
        UnityEngine.GUI.Label(rect, str);
    }
    
    /// <summary>
    /// Drives the start gate at 5% per frame, the next-ball gate at 10% and the score gate at 3%.
    /// The gate sound plays once per opening, because DetectarToque clears puertaReproducida.
    /// Opening from x -2.7 toward -1022 gets past -976.7 after about 61 frames (1019.3 × 0.95^61 ≈
    /// 44), and the gate is then destroyed. While returning or in the menu it is kept.
    /// </summary>
    public virtual void  MoverCompuertas(bool abrir) {
        if (this.compuerta != null)
        {
            if (!this.puertaReproducida)
            {
                this.puertaReproducida = true;
                this.ReproducirCompuerta();
            }
            this.Mover(this.compuerta, !abrir ? this.compuertaCerradaPos : this.compuertaAbiertaPos, 0.05f);
            if ((this.compuerta.transform.position.x <= - 976.6985f) && (!this.volverAmenu && !this.inMenu))
            {
                UnityEngine.Object.DestroyObject(this.compuerta.gameObject);
            }
            this.Mover(this.compuertaLanzaderaProxBolas, !abrir ? this.compuertaCerradaLanzaderaProxBolas : this.compuertaAbiertaLanzaderaProxBolas, 0.1f);
            this.Mover(this.compuertaScore, !abrir ? this.compuertaCerradaScore : this.compuertaAbiertaScore, 0.03f);
        }
    }
    
    /// <summary>
    /// Forward glides from the menu into the game. Backward glides from the game to the menu and
    /// rebuilds the menu on its first frame.
    /// </summary>
    public virtual void  toGameToMenu(bool forward) {
        if (forward)
        {
            if (this.menu != null)
            {
                // The menu doors slide apart while the menu light fades by 2 intensity per second.
                this.Mover(this.puertaIzqIni, this.posPuertaIniIzqAbierta, 0.04f);
                this.Mover(this.puertaDerIni, this.posPuertaIniDerAbierta, 0.04f);
                this.luzMenu.intensity = this.luzMenu.intensity - UnityEngine.Time.deltaTime * 2;
            }
            // The game starts only when the camera is within 2 units of its play position and
            // tilted to at least 85° pitch; until then it keeps moving and tilting. The menu
            // objects are destroyed then, once.
            if (this.ObjetoEnPosicion(((UnityEngine.Component) UnityEngine.Camera.main).gameObject, this.posCamaraEnJuego, 2) && ((UnityEngine.Component) UnityEngine.Camera.main).transform.rotation.eulerAngles.x >= 85)
            {
                UnityEngine.Object.DestroyObject(this.menu.gameObject);
                UnityEngine.Object.DestroyObject(this.puertaIzqIni.gameObject);
                UnityEngine.Object.DestroyObject(this.puertaDerIni.gameObject);
                this.jugar = true;
                this.inMenu = false;
                this.pausa = false;
                this.moverCamara = false;
                this.buttonPlayActive = false;
            }
            else
            {
                // The camera closes 3% of the gap per frame and only starts pitching down once it
                // is past z -300. The target of 91° lies beyond the 85° threshold, so the
                // threshold is crossed before the slerp settles.
                this.Mover(((UnityEngine.Component) UnityEngine.Camera.main).gameObject, this.posCamaraEnJuego, 0.03f);
                if (((UnityEngine.Component) UnityEngine.Camera.main).transform.position.z >= - 300)
                {
                    ((UnityEngine.Component) UnityEngine.Camera.main).transform.rotation = UnityEngine.Quaternion.Slerp(((UnityEngine.Component) UnityEngine.Camera.main).transform.rotation, UnityEngine.Quaternion.Euler(new UnityEngine.Vector3((short) 91, (short) 0, (short) 0)), UnityEngine.Time.deltaTime * 1);
                }
            }
        }
        else
        {
            ((UnityEngine.Component) UnityEngine.Camera.main).transform.rotation = UnityEngine.Quaternion.Slerp(((UnityEngine.Component) UnityEngine.Camera.main).transform.rotation, UnityEngine.Quaternion.Euler(new UnityEngine.Vector3((short) 0, (short) 0, (short) 0)), UnityEngine.Time.deltaTime * 3);
            this.Mover(((UnityEngine.Component) UnityEngine.Camera.main).gameObject, this.posCamaraMenu, 0.02f);
            if (this.menu != null)
            {
                // The doors start closing only once the camera is back behind z -574.26, while the
                // menu light rises toward 0.35. When either door comes within 2 units of closed,
                // the return ends: flags reset to menu state, the slam plays, the game is reset
                // and the door hum stops.
                if (!this.ObjetoEnPosicion(this.puertaIzqIni, this.posPuertaIniIzqCerrada, 2) && !this.ObjetoEnPosicion(this.puertaDerIni, this.posPuertaIniDerCerrada, 2))
                {
                    if (((UnityEngine.Component) UnityEngine.Camera.main).transform.position.z < - 574.2598f)
                    {
                        this.Mover(this.puertaIzqIni, this.posPuertaIniIzqCerrada, 0.04f);
                        this.Mover(this.puertaDerIni, this.posPuertaIniDerCerrada, 0.04f);
                    }
                    if (this.luzMenu.intensity < 0.35f)
                    {
                        this.luzMenu.intensity = this.luzMenu.intensity + UnityEngine.Time.deltaTime;
                    }
                }
                else
                {
                    this.moverCamara = false;
                    this.pausa = false;
                    this.inMenu = true;
                    this.volverAmenu = false;
                    this.buttonPlayActive = false;
                    this.ReproducirCierrePuerta();
                    this.ResetGame();
                    if (this.electricDoor.isPlaying)
                    {
                        this.electricDoor.Stop();
                    }
                }
            }
            else
            {
                // The menu is absent on the first return frame, so it is rebuilt. The score and
                // start gates are recreated at their open positions so Update can slide them shut
                // during the glide.
                this.InstanciarMenu();
                if (this.compuertaScore == null)
                {
                    this.compuertaScore = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaScorePrefab, this.compuertaScorePrefab.transform.position, this.compuertaScorePrefab.transform.rotation);
                    this.compuertaScore.transform.position = this.compuertaAbiertaScore;
                    UnityEngine.TextMesh peligroScore3D = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("DangerText3D").GetComponent(typeof(UnityEngine.TextMesh)));
                    peligroScore3D.text = XmlLector.GetString("caution", "CAUTION", false);
                    peligroScore3D = null;
                }
                if (this.compuerta == null)
                {
                    this.compuerta = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaPrefab, this.compuertaPrefab.transform.position, this.compuertaPrefab.transform.rotation);
                    this.compuerta.transform.position = this.compuertaAbiertaPos;
                }
            }
        }
    }
    
    /// <summary>
    /// The menu doors are placed at their open positions so the return glide has something to
    /// close. The Play button reference is refreshed, because the old menu object was destroyed.
    /// </summary>
    public virtual void  InstanciarMenu() {
        this.menu = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.menuPrefab, this.menuPrefab.transform.position, this.menuPrefab.transform.rotation);
        this.luzMenu = (UnityEngine.Light) UnityEngine.GameObject.Find("LuzMenu").GetComponent(typeof(UnityEngine.Light));
        this.puertaIzqIni = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.puertaIzqMenuPrefab, this.puertaIzqMenuPrefab.transform.position, this.puertaIzqMenuPrefab.transform.rotation);
        this.puertaDerIni = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.puertaDerMenuPrefab, this.puertaDerMenuPrefab.transform.position, this.puertaDerMenuPrefab.transform.rotation);
        this.puertaIzqIni.transform.position = this.posPuertaIniIzqAbierta;
        this.puertaDerIni.transform.position = this.posPuertaIniDerAbierta;
        this.buttonPlay = UnityEngine.GameObject.Find("BotonJugar");
        UnityEngine.TextMesh textMesh = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("BotonTextoPlay").GetComponent(typeof(UnityEngine.TextMesh)));
        textMesh.text = XmlLector.GetString("play", "Play", false);
        textMesh = null;
    }
    
    /// <summary>
    /// Zeroes the real and displayed score and both ball counters with their texts, destroys all
    /// balls, lights red and snaps the launcher gate closed.
    /// </summary>
    public virtual void  ResetGame() {
        Globals.puntos = 0;
        Globals.puntosTemp = 0;
        this.score3D.text = string.Empty + Globals.puntos;
        Globals.bolasVisibles = 0;
        Globals.textoBolasVisibles.text = string.Empty + Globals.bolasVisibles;
        Globals.bolasPerdidas = 0;
        Globals.textoBolasPerdidas.text = string.Empty + Globals.bolasPerdidas;
        this.DestruirBolas();
        this.SetOnOffLight(false);
        this.defaultText = XmlLector.GetString("your_name", "Your name", false);
        this.compuertaLanzadera.transform.position = this.compuertaCerradaBolas;
    }
    
    /// <summary>
    /// Tears down everything InstanciarJuego built. It is guarded on objetosJuego, and the optional
    /// gates and dialog are destroyed only if present.
    /// </summary>
    public virtual void  DestruirJuego() {
        if (this.objetosJuego != null)
        {
            Globals.puntos = 0;
            Globals.puntosTemp = 0;
            Globals.bolasVisibles = 0;
            Globals.bolasPerdidas = 0;
            this.DestruirBolas();
            UnityEngine.Object.DestroyObject(this.objetosJuego.gameObject);
            UnityEngine.Object.DestroyObject(this.compuertaLanzaderaProxBolas.gameObject);
            UnityEngine.Object.DestroyObject(this.compuertaAlarmaDer.gameObject);
            UnityEngine.Object.DestroyObject(this.compuertaAlarmaIzq);
            UnityEngine.Object.DestroyObject(this.compuertaScore);
            if (this.compuerta != null)
            {
                UnityEngine.Object.DestroyObject(this.compuerta);
            }
            if (this.compuertaLanzadera != null)
            {
                UnityEngine.Object.DestroyObject(this.compuertaLanzadera);
            }
            if (this.dialogo != null)
            {
                UnityEngine.Object.DestroyObject(this.dialogo);
            }
        }
    }
    
    /// <summary>
    /// Builds the play area once, since later calls are no-ops while objetosJuego exists. Order
    /// matters: each Find runs after the prefab holding its target is instantiated, so the danger
    /// text is found after the score gate and the counters and lights after objetosJuego.
    /// </summary>
    public virtual void  InstanciarJuego() {
        if (this.objetosJuego == null)
        {
            this.compuertaScore = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaScorePrefab, this.compuertaScorePrefab.transform.position, this.compuertaScorePrefab.transform.rotation);
            UnityEngine.TextMesh peligroScore3D = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("DangerText3D").GetComponent(typeof(UnityEngine.TextMesh)));
            peligroScore3D.text = XmlLector.GetString("caution", "CAUTION", false);
            peligroScore3D = null;
            this.objetosJuego = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.objetosJuegoPrefab, this.objetosJuegoPrefab.transform.position, this.objetosJuegoPrefab.transform.rotation);
            Globals.textoBolasPerdidas = (UnityEngine.TextMesh) UnityEngine.GameObject.Find("BolasPerdidasText").GetComponent(typeof(UnityEngine.TextMesh));
            Globals.textoBolasVisibles = (UnityEngine.TextMesh) UnityEngine.GameObject.Find("BolasVisiblesText").GetComponent(typeof(UnityEngine.TextMesh));
            this.luzVerde = (UnityEngine.Light) UnityEngine.GameObject.Find("LuzVerde").GetComponent(typeof(UnityEngine.Light));
            this.luzRoja = (UnityEngine.Light) UnityEngine.GameObject.Find("LuzRoja").GetComponent(typeof(UnityEngine.Light));
            this.bombillaLuzRoja = UnityEngine.GameObject.Find("BombillaLuzRoja");
            this.bombillaLuzVerde = UnityEngine.GameObject.Find("BombillaLuzVerde");
            this.luzAlarma = (UnityEngine.Light) UnityEngine.GameObject.Find("Luz alarma").GetComponent(typeof(UnityEngine.Light));
            this.score3D = (UnityEngine.TextMesh) UnityEngine.GameObject.Find("3DScore").GetComponent(typeof(UnityEngine.TextMesh));
            UnityEngine.TextMesh score3DTxt = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("3DCartelScore").GetComponent(typeof(UnityEngine.TextMesh)));
            score3DTxt.text = XmlLector.GetString("score", "SCORE", false).ToUpper();
            score3DTxt = null;
            UnityEngine.TextMesh textoBolasPerdidas3D = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("BolasPerdidasCartelText").GetComponent(typeof(UnityEngine.TextMesh)));
            textoBolasPerdidas3D.text = XmlLector.GetString("lost_balls", "LOST BALLS", false).ToUpper();
            textoBolasPerdidas3D = null;
            UnityEngine.TextMesh textoBolasVisibles3D = ((UnityEngine.TextMesh) UnityEngine.GameObject.Find("BolasVisiblesCartelText").GetComponent(typeof(UnityEngine.TextMesh)));
            textoBolasVisibles3D.text = XmlLector.GetString("balls_in_play", "BALLS IN PLAY", false).ToUpper();
            textoBolasVisibles3D = null;
            this.compuerta = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaPrefab, this.compuertaPrefab.transform.position, this.compuertaPrefab.transform.rotation);
            this.compuertaLanzadera = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaLanzaderaPrefab, this.compuertaLanzaderaPrefab.transform.position, this.compuertaLanzaderaPrefab.transform.rotation);
            this.compuertaLanzaderaProxBolas = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaLanzaderaProxBolasPrefab, this.compuertaLanzaderaProxBolasPrefab.transform.position, this.compuertaLanzaderaProxBolasPrefab.transform.rotation);
            this.compuertaAlarmaDer = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaAlarmaDerPrefab, this.compuertaAlarmaDerPrefab.transform.position, this.compuertaAlarmaDerPrefab.transform.rotation);
            this.compuertaAlarmaIzq = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.compuertaAlarmaIzqPrefab, this.compuertaAlarmaIzqPrefab.transform.position, this.compuertaAlarmaIzqPrefab.transform.rotation);
        }
    }
    
    /// <summary>
    /// Raycasts the touch into the scene. Play is accepted only in the menu, only once, and not
    /// while a highscore dialog is showing. The button is pressed in and recoloured, and after 0.4
    /// s of scaled time the round starts. The timers start while pausa is still true, so they idle
    /// until the camera arrives. Exit quits.
    /// </summary>
    public virtual System.Collections.IEnumerator DetectarToque(UnityEngine.Vector3 pos) {
        UnityEngine.RaycastHit hit = default(UnityEngine.RaycastHit);
        UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay(pos);
        if (UnityEngine.Physics.Raycast(ray, out hit))
        {
            if (((UnityEngine.Component) hit.transform).tag == "BotonJugar" && !this.highscoreScript.Showing_cancelable_dialog())
            {
                if (!this.buttonPlayActive && this.inMenu)
                {
                    this.buttonPlayActive = true;
                    this.finCierreAroMenu.Play();
                    this.buttonPlay.transform.localPosition = new UnityEngine.Vector3((float) - 0.4251438, (float) 0.9803688, (float) - 29.85525);
                    ((UnityEngine.Component) this.buttonPlay.transform).renderer.material.color = this.coloresButtonPlay[2];
                    yield return new UnityEngine.WaitForSeconds((float) 0.4);
                    this.bolasEnlanzaderaArray = new System.Collections.Generic.List<UnityEngine.GameObject>();
                    this.abrirPuerta = true;
                    this.moverCamara = true;
                    this.puertaReproducida = false;
                    this.InstanciarJuego();
                    // Timer periods: drop burst every timeInstantiate seconds, score step every
                    // 0.01 s, game-over check every 2 s, alarm every second, start-gate check
                    // every second, launcher refill every 0.5 s.
                    this.InvokeRepeating("LanzarBolaAcubo", this.timeInstantiate, this.timeInstantiate);
                    this.InvokeRepeating("UpdateScore", (float) 0, this.timeScore);
                    this.InvokeRepeating("CheckGameOver", (float) 0, (float) 2);
                    this.InvokeRepeating("ContadorAlarma", this.timeAlarm, this.timeAlarm);
                    this.InvokeRepeating("StartGame", (float) 0, (float) 1);
                    this.InvokeRepeating("LlenarLanzadera", (float) 0.5, (float) 0.5);
                    // The walls and alarm gates are reset to white, undoing the tint
                    // HideDialogNewLevel applies after level-ups.
                    this.compuertaAlarmaDer.renderer.material.color = UnityEngine.Color.white;
                    this.compuertaAlarmaIzq.renderer.material.color = UnityEngine.Color.white;
                    UnityEngine.GameObject.Find("ParedDerecha_platform").renderer.material.color = UnityEngine.Color.white;
                    UnityEngine.GameObject.Find("ParedIzquierda_platform").renderer.material.color = UnityEngine.Color.white;
                    UnityEngine.GameObject.Find("ParedFrontal_platform").renderer.material.color = UnityEngine.Color.white;
                    UnityEngine.GameObject.Find("ParedTrasera_platform").renderer.material.color = UnityEngine.Color.white;
                }
            }
            else if (((UnityEngine.Component) hit.transform).tag == "BotonSalir")
            {
                this.Salir();
            }
        }
    }
    
    /// <summary>
    /// Ends a round. It cancels every round timer except StartGame, which cancels itself, restores
    /// level 1 pacing, hides the level line, panel and unlock icon, and removes any dialog. When
    /// online with points above 0 and checkRecord set, the highscore check coroutine starts;
    /// otherwise the glide to the menu starts at once. Globals.puntos is not cleared here, so
    /// SaveYouPoints still sees the final score.
    /// </summary>
    public virtual void  OnMenuDialogTouch(bool checkRecord) {
        UnityEngine.AudioListener.pause = false;
        this.pausa = true;
        this.musica.Stop();
        this.OnOffAlarm(false);
        this.CancelInvoke("LanzarBolaAcubo");
        this.CancelInvoke("UpdateScore");
        this.CancelInvoke("CheckGameOver");
        this.CancelInvoke("ContadorAlarma");
        this.CancelInvoke("UpdateDifficulty");
        this.CancelInvoke("LlenarLanzadera");
        this.CancelInvoke("ContadorNewLevel");
        this.mostrando_new_level = false;
        this.updating_difficulty = false;
        Globals.acumulate_points = 0;
        this.current_level = 1;
        this.count_new_level = 5;
        this.bolasAinstanciar = 1;
        this.timeInstantiate = 5;
        UnityEngine.Animator anim = (UnityEngine.Animator) ((UnityEngine.Component) this.text_to_next_level).GetComponent(typeof(UnityEngine.Animator));
        anim.SetBool("Show", false);
        anim = (UnityEngine.Animator) this.panel_new_level.GetComponent(typeof(UnityEngine.Animator));
        anim.SetBool("Show", false);
        anim = null;
        this.text_to_next_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level + ". " + XmlLector.GetString("points_to_next", "points to next level", false) + ": " + (Globals.points_to_next_level - Globals.acumulate_points);
        UnityEngine.Color color = this.image_ball_ui.color;
        color.a = 0;
        this.image_ball_ui.color = color;
        this.power_unblocked.text = string.Empty;
        if (this.dialogo != null)
        {
            UnityEngine.Object.DestroyObject(this.dialogo.gameObject);
        }
        if (checkRecord && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable && Globals.puntos > 0)
        {
            UnityEngine.Debug.Log("VOY A COMPROBAR RECORD " + Globals.puntos);
            this.StartCoroutine_Auto(this.highscoreScript.checkHighScore((int) Globals.puntos));
        }
        else
        {
            this.Amenu();
        }
        this.SaveYouPoints();
    }
    
    public virtual void  OnContinueDialogTouch() {
        this.OpenCloseDialog(false);
    }
    
    /// <summary>
    /// After one second, shows the name field if the highscore script reports a new record, and
    /// otherwise returns to the menu.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckRecord() {
        yield return new UnityEngine.WaitForSeconds(1);
        this.checking_highscore = false;
        UnityEngine.Debug.Log("nuevo record " + this.highscoreScript.NuevoRecord());
        if (this.highscoreScript.NuevoRecord())
        {
            this.mostrarCampoTexto = true;
            UnityEngine.Debug.Log("mostrar campo texto a true");
        }
        else
        {
            this.Amenu();
        }
    }
    
    /// <summary>
    /// Destroys fired balls and every queued preview ball, then clears the queue and sets it to
    /// null.
    /// </summary>
    public virtual void  DestruirBolas() {
        foreach (UnityEngine.GameObject bolasCristal in UnityEngine.GameObject.FindGameObjectsWithTag("BolaCristal"))
        {
            UnityEngine.Object.DestroyObject(bolasCristal.gameObject);
        }
        foreach (UnityEngine.GameObject bola in this.bolasEnlanzaderaArray)
        {
            UnityEngine.Object.DestroyObject(bola.gameObject);
        }
        if (this.bolasEnlanzaderaArray != null)
        {
            this.bolasEnlanzaderaArray.Clear();
            this.bolasEnlanzaderaArray = null;
        }
    }
    
    /// <summary>
    /// Flags that make Update run the backward glide from the next frame.
    /// </summary>
    public virtual void  IrAmenu() {
        this.alarmaActivada = false;
        this.volverAmenu = true;
        this.moverCamara = true;
        this.jugar = false;
    }
    
    public virtual void  Salir() {
        UnityEngine.Application.Quit();
    }
    
    /// <summary>
    /// Exactly one lamp is lit: on gives a green bulb and green light, off gives a red bulb and red
    /// light, each with the other bulb in its dimmed colour.
    /// </summary>
    public virtual void  SetOnOffLight(bool on) {
        this.bombillaLuzVerde.renderer.material.color = !on ? this.colorVerdeApagado : UnityEngine.Color.green;
        ((UnityEngine.Behaviour) this.luzVerde).enabled = on;
        this.bombillaLuzRoja.renderer.material.color = !on ? UnityEngine.Color.red : this.colorRojoApagado;
        ((UnityEngine.Behaviour) this.luzRoja).enabled = !on;
    }
    
    /// <summary>
    /// Steps the countdown text from 5 down through 4, 3, 2, 1, one per second. On the tick after 1
    /// it hides the panel and cancels itself, about 5 s in total.
    /// </summary>
    public virtual void  ContadorNewLevel() {
        if (this.count_new_level > 1)
        {
            --this.count_new_level;
            this.text_starting_level.text = XmlLector.GetString("up_difficulty", "Increasing difficulty in", false) + "... " + this.count_new_level;
        }
        else
        {
            this.HideDialogNewLevel();
            this.CancelInvoke("ContadorNewLevel");
        }
    }
    
    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the colour range by level is: 1–2 gives
    /// 0–1, 3–5 gives 0–2, 6–9 gives 0–3, 10 gives 0–4, 11–14 gives 0–5, 15–19 gives 0–6, and 20
    /// and up gives 0–7.
    /// </summary>
    public virtual int GetRandomColor() {
        UnityEngine.Debug.Log("en randomcolor " + this.current_level + " mayor o igual q 6 ");
        if (this.current_level <= 2)
        {
            UnityEngine.Debug.Log("devuelvo de cero a dos ");
            return UnityEngine.Random.Range(0, 2);
        }
        else if (this.current_level < 6)
        {
            UnityEngine.Debug.Log("devuelvo de cero a tres ");
            return UnityEngine.Random.Range(0, 3);
        }
        else if (this.current_level < 10)
        {
            UnityEngine.Debug.Log("devuelvo de cero a cuatro ");
            return UnityEngine.Random.Range(0, 4);
        }
        else if (this.current_level < 11)
        {
            UnityEngine.Debug.Log("devuelvo de cero a cinco ");
            return UnityEngine.Random.Range(0, 5);
        }
        else if (this.current_level < 15)
        {
            UnityEngine.Debug.Log("devuelvo de cero a seis ");
            return UnityEngine.Random.Range(0, 6);
        }
        else if (this.current_level < 20)
        {
            UnityEngine.Debug.Log("devuelvo de cero a siete ");
            return UnityEngine.Random.Range(0, 7);
        }
        else if (this.current_level >= 20)
        {
            UnityEngine.Debug.Log("devuelvo de cero a ocho ");
            return UnityEngine.Random.Range(0, 8);
        }
        else
        {
            UnityEngine.Debug.Log("devuelvo de cero a ocho " + this.current_level);
            return UnityEngine.Random.Range(0, 8);
        }
    }
    
    public virtual void  UpdateDifficulty() {
        // updating_difficulty stays true until HideDialogNewLevel runs or the run ends. This
        // keeps a second level-up from starting while the countdown panel is on screen.
        if (!this.updating_difficulty)
        {
            // Refreshes the level line with the points still needed. Example: 500 needed and 320
            // accumulated shows 180.
            this.text_to_next_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level + ". " + XmlLector.GetString("points_to_next", "points to next level", false) + ": " + (Globals.points_to_next_level - Globals.acumulate_points);
            UnityEngine.Debug.Log("entre en update difficultad " + Globals.acumulate_points);
            if (Globals.acumulate_points >= Globals.points_to_next_level)
            {
                // A new interstitial is loaded only when one would be allowed to show 2.5 s later.
                if (Globals.lapsed_time_intersticial >= Globals.interval_intersticial)
                {
                    AdmobAd.Instance().LoadInterstitialAd(true);
                }
                this.updating_difficulty = true;
                this.count_new_level = 5;
                this.text_starting_level.text = XmlLector.GetString("up_difficulty", "Increasing difficulty in", false) + "... " + this.count_new_level;
                // Pausing here also makes the drop and alarm timers skip their ticks until
                // HideDialogNewLevel clears pausa.
                this.pausa = true;
                this.InvokeRepeating("ContadorNewLevel", (float) 1, (float) 1);
                this.mostrando_new_level = true;
                Globals.acumulate_points = 0;
                ++this.current_level;
                this.text_to_next_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level + ". " + XmlLector.GetString("points_to_next", "points to next level", false) + ": " + (Globals.points_to_next_level - Globals.acumulate_points);
                // Levels 3, 6, 10, 12, 16 and 20 show a newly unlocked ball icon with its message.
                // Any other level hides the icon and clears the text.
                if (this.current_level == 3)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[0];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else if (this.current_level == 6)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[1];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else if (this.current_level == 10)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[2];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else if (this.current_level == 12)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[3];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else if (this.current_level == 16)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[4];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else if (this.current_level == 20)
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 1;
                    this.image_ball_ui.color = color;
                    this.image_ball_ui.sprite = this.sprites_balls[5];
                    this.power_unblocked.text = XmlLector.GetString("color_unblock", "New ball unblocked!", false);
                }
                else
                {
                    UnityEngine.Color color = this.image_ball_ui.color;
                    color.a = 0;
                    this.image_ball_ui.color = color;
                    this.power_unblocked.text = string.Empty;
                }
                UnityEngine.Animator anim = (UnityEngine.Animator) ((UnityEngine.Component) this.text_to_next_level).GetComponent(typeof(UnityEngine.Animator));
                anim.SetBool("Show", false);
                anim = null;
                this.text_new_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level;
                UnityEngine.Animator animNewLevel = (UnityEngine.Animator) this.panel_new_level.GetComponent(typeof(UnityEngine.Animator));
                animNewLevel.SetBool("Show", true);
                this.Invoke("ShowIntervalIntersticial", (float) 2.5);
                animNewLevel = null;
                UnityEngine.Debug.Log("pongo timescale a cero");
                // Adds one ball to each burst at levels 2, 5, 10 and 20.
                if (this.current_level == 2 || this.current_level == 5 || this.current_level == 10 || this.current_level == 20)
                {
                    ++this.bolasAinstanciar;
                }
                // The drop period shrinks by 0.03 s per level-up while above 3.5 s, so starting
                // from 5 s it bottoms out after about 50 level-ups.
                if (this.timeInstantiate > 3.5)
                {
                    this.timeInstantiate -= 0.03f;
                    UnityEngine.Debug.Log("timeinstanciate vale ahora " + this.timeInstantiate);
                }
                // The drop timer is restarted so the new period applies. Its first tick falls
                // during the countdown pause and is skipped.
                this.CancelInvoke("LanzarBolaAcubo");
                this.InvokeRepeating("LanzarBolaAcubo", (float) 0.2, this.timeInstantiate);
            }
        }
    }
    
    public virtual void  PauseOff() {
        this.pausa = false;
    }
    
    /// <summary>
    /// Tints the walls and alarm gates with one random entry of colors_next_levels (integer Range,
    /// so any index), hides the level panel, clears the level-up latches and pause, and brings back
    /// the level line.
    /// </summary>
    public virtual void  HideDialogNewLevel() {
        UnityEngine.Color32 color = this.colors_next_levels[UnityEngine.Random.Range(0, this.colors_next_levels.Length)];
        this.compuertaAlarmaDer.renderer.material.color = color;
        this.compuertaAlarmaIzq.renderer.material.color = color;
        UnityEngine.GameObject.Find("ParedDerecha_platform").renderer.material.color = color;
        UnityEngine.GameObject.Find("ParedIzquierda_platform").renderer.material.color = color;
        UnityEngine.GameObject.Find("ParedFrontal_platform").renderer.material.color = color;
        UnityEngine.GameObject.Find("ParedTrasera_platform").renderer.material.color = color;
        UnityEngine.Animator anim = (UnityEngine.Animator) this.panel_new_level.GetComponent(typeof(UnityEngine.Animator));
        anim.SetBool("Show", false);
        anim = null;
        this.mostrando_new_level = false;
        this.count_new_level = 5;
        this.pausa = false;
        this.updating_difficulty = false;
        this.text_to_next_level.text = XmlLector.GetString("level", "Level", false) + " " + this.current_level + ". " + XmlLector.GetString("points_to_next", "points to next level", false) + ": " + (Globals.points_to_next_level - Globals.acumulate_points);
        UnityEngine.Animator anim2 = (UnityEngine.Animator) ((UnityEngine.Component) this.text_to_next_level).GetComponent(typeof(UnityEngine.Animator));
        anim2.SetBool("Show", true);
        anim2 = null;
    }
    
    /// <summary>
    /// Uses a strict comparison: a distance exactly equal to maxDistancia counts as not in
    /// position.
    /// </summary>
    public virtual bool ObjetoEnPosicion(UnityEngine.GameObject obj, UnityEngine.Vector3 pos, int maxDistancia) {
        return UnityEngine.Vector3.Distance(obj.transform.position, pos) < maxDistancia;
    }
    
    /// <summary>
    /// Every 0.5 s once the start gate is gone, the queue is topped up to at most 3 balls. A new
    /// ball is added only when the queue is empty or its last ball has moved below z 150, away from
    /// the spawn point at z 257.
    /// </summary>
    public virtual void  LlenarLanzadera() {
        if (this.compuerta == null && this.bolasEnlanzaderaArray.Count < 3)
        {
            if (this.bolasEnlanzaderaArray.Count == 0)
            {
                this.InstanciarProximaBola();
            }
            else if (this.bolasEnlanzaderaArray[this.bolasEnlanzaderaArray.Count - 1].transform.position.z < 150)
            {
                this.InstanciarProximaBola();
            }
        }
    }
    
    /// <summary>
    /// Spawns a preview ball at the launcher entry and tags it with its queue index. When the
    /// multicolour gap has passed, the ball gets the BolaMultiColor component and a new gap is
    /// rolled. It is then given a colour from the current level's range.
    /// </summary>
    public virtual void  InstanciarProximaBola() {
        UnityEngine.GameObject proxBola = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.bolaProximaPrefab, new UnityEngine.Vector3((short) 539, (short) 319, (short) 257), this.bolaProximaPrefab.transform.rotation);
        this.bolasEnlanzaderaArray.Add(proxBola);
        proxBola.tag = "BolaProxima" + (this.bolasEnlanzaderaArray.Count - 1);
        if (UnityEngine.Time.time - this.currentTimeChangeMultiColor > this.changeTimeMultiColor)
        {
            this.currentTimeChangeMultiColor = UnityEngine.Time.time;
            this.changeTimeMultiColor = UnityEngine.Random.Range(10, 25);
            proxBola.AddComponent("BolaMultiColor");
        }
        int randomColor = this.GetRandomColor();
        proxBola.renderer.material.SetColor("_Color", (UnityEngine.Color) Globals.coloresBolas[randomColor]);
        proxBola = null;
    }
    
    /// <summary>
    /// Closes the given fraction of the remaining gap each call. Called once per frame, this gives
    /// an ease-out that slows near the target. A null or destroyed object is skipped.
    /// </summary>
    public virtual void  Mover(UnityEngine.GameObject obj, UnityEngine.Vector3 pos, float vel) {
        if (obj != null)
        {
            obj.transform.position = UnityEngine.Vector3.Lerp(obj.transform.position, pos, vel);
        }
    }
    
    /// <summary>
    /// Moves both floor gates by the same fraction with no null check, so both must exist.
    /// </summary>
    public virtual void  MoversAlarma(UnityEngine.GameObject obj, UnityEngine.GameObject obj2, UnityEngine.Vector3 pos, UnityEngine.Vector3 pos2, float vel) {
        obj.transform.position = UnityEngine.Vector3.Lerp(obj.transform.position, pos, vel);
        obj2.transform.position = UnityEngine.Vector3.Lerp(obj2.transform.position, pos2, vel);
    }
    
    /// <summary>
    /// Skipped while paused or while the launcher queue is empty. Each burst raises the dropping
    /// flag that opens the launcher gate and spawns bolasAinstanciar balls in a row leftwards from
    /// x -600, so three balls land at -600, -750 and -900. Only the last one is marked with
    /// SetLastInstantiateBall, and each is pushed right with a force of 2500.
    /// </summary>
    public virtual void  LanzarBolaAcubo() {
        if (!this.pausa && this.bolasEnlanzaderaArray.Count > 0)
        {
            int randomColor = 0;
            Globals.lanzandoBolasEnCubo = true;
            this.bolasInstanciadas = 0;
            while (this.bolasInstanciadas < this.bolasAinstanciar)
            {
                randomColor = this.GetRandomColor();
                UnityEngine.GameObject ballCube = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.bolasColoresPrefabs[randomColor], new UnityEngine.Vector3((int) (- 600 - 150 * this.bolasInstanciadas), (float) 359.8812, (float) 36.18443), this.bolasColoresPrefabs[randomColor].transform.rotation);
                ++this.bolasInstanciadas;
                if (this.bolasInstanciadas == this.bolasAinstanciar)
                {
                    Bola bola = (Bola) ballCube.GetComponent(typeof(Bola));
                    bola.SetLastInstantiateBall();
                    bola = null;
                }
                ballCube.rigidbody.AddForce(((UnityEngine.Vector3) (UnityEngine.Vector2.right * (short) 2500)));
                ballCube = null;
            }
        }
    }
    
    /// <summary>
    /// Fires the front of the queue from the camera position. A multicolour preview gives the
    /// multicolour prefab; otherwise the prefab is matched by colour. The aim point is the touch
    /// projected 800 units in front of the camera, and the force is ten times the vector from the
    /// camera to it. The preview is then destroyed and removed, and the rest are retagged so that
    /// two remaining balls become BolaProxima0 and BolaProxima1.
    /// </summary>
    public virtual void  LanzarBola(UnityEngine.Vector3 pos) {
        if (this.bolasEnlanzaderaArray.Count > 0)
        {
            Globals.textoBolasVisibles.text = string.Empty + Globals.bolasVisibles;
            UnityEngine.Vector3 mousToWorldNewPos = pos;
            mousToWorldNewPos.z = 800;
            UnityEngine.GameObject ball = null;
            UnityEngine.Vector3 ballPrefabPos = ((UnityEngine.Component) UnityEngine.Camera.main).transform.position;
            if (((BolaMultiColor) this.bolasEnlanzaderaArray[0].GetComponent(typeof(BolaMultiColor))) != null)
            {
                ball = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.bolaMultiColorPrefab, ballPrefabPos, this.bolaCristalPrefab.transform.rotation);
            }
            else
            {
                ball = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(this.GetBallByColor(this.bolasEnlanzaderaArray[0].renderer.material.color), ballPrefabPos, this.bolaCristalPrefab.transform.rotation);
            }
            UnityEngine.Object.DestroyObject(this.bolasEnlanzaderaArray[0]);
            this.bolasEnlanzaderaArray.Remove(this.bolasEnlanzaderaArray[0]);
            UnityEngine.Vector3 forceVec3 = UnityEngine.Camera.main.ScreenToWorldPoint(mousToWorldNewPos) - ball.transform.position;
            ball.rigidbody.AddForce(forceVec3 * (short) 10);
            ball = null;
            for (int i = 0;
                 i < this.bolasEnlanzaderaArray.Count;
                 i++)
            {
                this.bolasEnlanzaderaArray[i].tag = "BolaProxima" + i;
            }
        }
    }
    
    /// <summary>
    /// Returns the first colour prefab whose material colour equals the preview's. Both were set
    /// from the same Globals.coloresBolas entry. With no match, it falls back to prefab 0.
    /// </summary>
    public virtual UnityEngine.GameObject GetBallByColor(UnityEngine.Color col) {
        foreach (UnityEngine.GameObject bolaColor in this.bolasColoresPrefabs)
        {
            if (bolaColor.renderer.material.color == col)
            {
                return bolaColor;
            }
        }
        return this.bolasColoresPrefabs[0];
    }
    
    public virtual void  ReproducirMusica() {
        this.musica.Play();
    }
    
    public virtual void  ReproducirCierrePuerta() {
        // One-shot effects go through this object's AudioSource at the shared effects volume.
        this.audio.PlayOneShot(this.cierrePuerta, Globals.volumenEfectos);
    }
    
    public virtual void  ReproducirCompuerta() {
        this.electricDoor.Play();
    }
    
    public virtual void  ReproducirAlarma() {
        this.audio.PlayOneShot(this.alarma, Globals.volumenEfectos);
    }
    
    public virtual void  OnDestroy() {
        this.pausa = true;
    }
    
    public virtual bool GetInstanciando() {
        return this.instanciando;
    }
    
    public virtual void  SetInstanciando(bool result) {
        this.instanciando = result;
    }
    
    public virtual bool OnPause() {
        return this.pausa;
    }
    
    public virtual int GetBolasAinstanciar() {
        return this.bolasAinstanciar;
    }
    
    public virtual bool IsIphone() {
        return this.iphone;
    }
    
    public virtual bool IsWp8() {
        return this.wp8;
    }
    
    /// <summary>
    /// Writes the score only when it beats the stored best, which defaults to 0 when the key is
    /// missing. The (int) cast drops any fractional part of Globals.puntos.
    /// </summary>
    public virtual void  SaveYouPoints() {
        if (UnityEngine.PlayerPrefs.GetInt(Main.GAME_PREFS_RECORD_YOU_POINTS, 0) < Globals.puntos)
        {
            UnityEngine.PlayerPrefs.SetInt(Main.GAME_PREFS_RECORD_YOU_POINTS, (int) Globals.puntos);
            UnityEngine.PlayerPrefs.Save();
        }
    }
    
    /// <summary>
    /// Unity calls this both when the app is paused and when it resumes, so the best score is saved
    /// on each switch.
    /// </summary>
    public virtual void  OnApplicationPause(bool pauseStatus) {
        UnityEngine.Debug.Log("en pausa");
        this.SaveYouPoints();
    }
    
    public virtual void  OnApplicationQuit() {
        UnityEngine.Debug.Log("Chao");
        this.SaveYouPoints();
    }
    
    //Class ends here
}
