/*
 * Types a title onto this object's TextMesh one character per tick with a trailing "_" cursor,
 * then after five seconds of game time switches to a high-score panel or a no-internet message
 * typed the same way. Update drives everything: it decides which text is wanted and calls
 * WriteMessage, which resets the typing state when the text changes and hands each character to
 * SumarTexto. The index and strTemp fields carry the typing progress between ticks. Start must
 * have set campo before the first Update.
 */
using System;
using UnityEngine;

[Serializable]
public class PantallaPuertaMenu : MonoBehaviour
{
    public GUIText depurador;

    /// <summary>
    /// Seconds between two typed characters; at 0.08 the 19-character title takes about 1.5 s, and
    /// slow frames stretch that because at most one character is typed per frame.
    /// </summary>
    private float changeTimeWrite;

    private float currentTimeWrite;

    private string app_name;

    private string strTemp;

    private string highScoreText;

    /// <summary>
    /// Position in the current message of the next character to type, shared by WriteMessage and
    /// SumarTexto.
    /// </summary>
    private int index;

    private int indexHighScore;

    private TextMesh campo;

    private HS_Controller highscoreScript;

    /// <summary>
    /// Compared directly with Time.time, so this is seconds since the game started, not since this
    /// component started.
    /// </summary>
    private float timeToWriteHighscore;

    private float timeCurrentToWriteHighscore;

    private bool cambiadaPosTextoPantalla;

    private bool conectadoAinternet;

    private float timeCheckInternet;

    private float currentTimeCheckInternet;

    private string internetMessage;

    /// <summary>
    /// Cleared when a connection appears so that the next WriteMessage starts typing the score
    /// panel from scratch.
    /// </summary>
    private bool indexReseteado;

    private XmlLector str;

    private bool leer_score;

    public PantallaPuertaMenu()
    {
        this.changeTimeWrite = 0.08f;
        this.timeToWriteHighscore = 5;
        this.timeCheckInternet = 2;
    }

    public virtual void Awake()
    {
        // The high-score data lives on the main camera, so this fails if no camera is tagged
        // MainCamera.
        this.highscoreScript = (HS_Controller)Camera.main.camera.GetComponent(typeof(HS_Controller));
    }

    public virtual void Start()
    {
        this.str = (XmlLector)GameObject.Find("Strings").GetComponent(typeof(XmlLector));
        this.app_name = "Bubble \n Shooter 3D";
        this.internetMessage = "Por favor conectese a internet \npara consultar las \npuntuaciones maximas";
        this.campo = (TextMesh)this.GetComponent(typeof(TextMesh));
        this.campo.text = "_";
    }

    public virtual void Update()
    {
        // currentTimeCheckInternet is never set here and stays 0, so once two seconds of game time
        // have passed, reachability is polled every frame until a connection is seen.
        if (!this.conectadoAinternet && !(Time.time - this.currentTimeCheckInternet <= this.timeCheckInternet))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                this.conectadoAinternet = true;
                this.indexReseteado = false;
            }
        }

        if (!(Time.time - this.currentTimeWrite <= this.changeTimeWrite))
        {
            this.currentTimeWrite = Time.time;
            // Before the five-second mark only the title is typed; the title stops once index
            // reaches its length.
            if (!(Time.time >= this.timeToWriteHighscore))
            {
                if (this.index < this.app_name.Length) this.SumarTexto(this.app_name);
            }
            else
            {
                if (this.conectadoAinternet)
                {
                    // Each of the top three rows is added only when its score is non-zero. For
                    // example, points {1200, 0, 0} and your points 300 give "HIGHSCORE", one
                    // ranked row and a "You...300" row.
                    if (this.highscoreScript.IsDataFilled())
                    {
                        this.highScoreText = XmlLector.GetString("highscore", "Highscore", false).ToUpper();
                        if (this.highscoreScript.GetPoints()[0] != 0) this.highScoreText += "\n1.- " + this.highscoreScript.GetNames()[0] + "..." + this.highscoreScript.GetPoints()[0];
                        if (this.highscoreScript.GetPoints()[1] != 0) this.highScoreText += "\n2.- " + this.highscoreScript.GetNames()[1] + "..." + this.highscoreScript.GetPoints()[1];
                        if (this.highscoreScript.GetPoints()[2] != 0) this.highScoreText += "\n3.- " + this.highscoreScript.GetNames()[2] + "..." + this.highscoreScript.GetPoints()[2];
                        if (this.highscoreScript.GetYouPoints() != 0) this.highScoreText += "\n" + XmlLector.GetString("you", "You", false) + "..." + this.highscoreScript.GetYouPoints();
                        this.WriteMessage(this.conectadoAinternet, this.highScoreText);
                    }
                    else
                    {
                        // Without filled data only the player's own score is shown under the
                        // heading.
                        this.highScoreText = XmlLector.GetString("highscore", "Highscore", false).ToUpper();
                        if (this.highscoreScript.GetYouPoints() != 0) this.highScoreText += "\n" + XmlLector.GetString("you", "You", false) + "..." + this.highscoreScript.GetYouPoints();
                        this.WriteMessage(this.conectadoAinternet, this.highScoreText);
                    }
                }
                else
                {
                    // Passing true turns literal backslash-n pairs from the dictionary into real
                    // line breaks.
                    this.WriteMessage(this.conectadoAinternet, XmlLector.GetString("no_internet", "No internet connection to view high scores", true));
                }
            }
        }
    }

    /// <summary>
    /// The message is rebuilt every tick; the typed prefix and index carry over while the message
    /// still starts with the typed text, and a changed message is typed again from the start.
    /// </summary>
    public virtual void WriteMessage(bool internet, string msj)
    {
        // Runs once per message: the first call after start or after connecting, or once the
        // message no longer starts with the typed text, clears the typed text.
        if (!this.indexReseteado || !msj.StartsWith(this.strTemp, StringComparison.Ordinal))
        {
            this.indexReseteado = true;
            this.index = 0;
            this.strTemp = string.Empty;
        }

        // Once the whole message has been typed, later ticks leave the text unchanged.
        if (this.index < msj.Length)
        {
            if (!this.cambiadaPosTextoPantalla)
            {
                this.cambiadaPosTextoPantalla = true;
                // Moved once, on the first character of the first post-title message, and never
                // moved back.
                this.campo.transform.localPosition = new Vector3(0, 2.42f, 3.7f);
            }

            this.SumarTexto(msj);
        }
    }

    public virtual void SumarTexto(string msj)
    {
        // Callers must ensure index is below msj.Length; the "_" appended afterwards serves as the
        // cursor.
        this.strTemp += msj[this.index];
        this.index++;
        this.campo.text = this.strTemp + "_";
    }
}
