/*
 * Draws a sound on/off button in the screen's top-right corner and keeps the choice in PlayerPrefs
 * as the string "True" or "False". Muting sets AudioListener.volume to 0 and unmuting sets it to
 * 1. In the Windows and macOS editors the button is a GUI.Button in OnGUI. Elsewhere OnGUI only
 * draws the texture, and Update toggles the sound from raw touches inside the same rect. Update
 * recomputes that rect every frame, so OnGUI and GetButtonSoundRect use the last computed value.
 */
using System;
using UnityEngine;

[Serializable]
public class Sound : MonoBehaviour
{
    private bool sound;

    private string sound_temp;

    public Texture sound_on_texture;

    public Texture sound_off_texture;

    private Texture sound_temp_texture;

    private bool menu;

    private GameObject script;

    private Rect button_sound_rect;

    private int s_button;

    private bool iphone;

    private bool wp8;

    /// <summary>
    /// PlayerPrefs key under which the sound setting is stored.
    /// </summary>
    public static string GAME_PREFS_SOUND;

    public static string sound_on;

    public static string sound_off;

    public Sound()
    {
        this.sound_temp = "SOUND_ON";
        this.s_button = 80;
    }

    static Sound()
    {
        Sound.GAME_PREFS_SOUND = "Game_PelteLix_Robotin_State_Sound";
        Sound.sound_on = "SOUND_ON";
        Sound.sound_off = "SOUND_OFF";
    }

    public virtual void Awake()
    {
        // The default "True" turns sound on at first run; the stored value is bool.ToString()
        // output, so only "True" means on.
        this.sound = PlayerPrefs.GetString(Sound.GAME_PREFS_SOUND, "True").Equals("True");
        this.ActivarDesactivarSonidos(this.sound);
    }

    public virtual void Start()
    {
        this.script = GameObject.Find("Script");
        this.script = null;
        this.wp8 = Application.platform.Equals(RuntimePlatform.WP8Player);
        this.iphone = Application.platform.Equals(RuntimePlatform.IPhonePlayer);
    }

    public virtual void Update()
    {
        // The button is a square one fifth of the screen height; at 1080 px high it is 216 px wide
        // and flush with the right edge.
        this.s_button = Screen.height / 5;
        this.button_sound_rect = new Rect((float)(Screen.width - this.s_button), (float)0, (float)this.s_button, (float)this.s_button);
        if (!this.iphone || !this.wp8) if (Input.GetKeyDown(KeyCode.Menu)) this.menu = !this.menu;
        if (!Application.platform.Equals(RuntimePlatform.WindowsEditor) && !Application.platform.Equals(RuntimePlatform.OSXEditor) && Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector2 position = touch.position;
                // Touch coordinates count from the bottom of the screen and GUI rects from the
                // top, so y is flipped before the hit test.
                position.y = (float)Screen.height - position.y;
                if (this.button_sound_rect.Contains(position) && touch.phase == TouchPhase.Began)
                {
                    // Each touch that begins inside the rect toggles the sound, so two touches
                    // beginning there in the same frame cancel out.
                    this.ActivarDesactivarSonidos(!this.sound);
                    PlayerPrefs.SetString(Sound.GAME_PREFS_SOUND, this.sound.ToString());
                    PlayerPrefs.Save();
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin.button.normal.background = (Texture2D)null;
        GUI.skin.button.hover.background = (Texture2D)null;
        GUI.skin.button.active.background = (Texture2D)null;
        if (Application.platform.Equals(RuntimePlatform.WindowsEditor) || Application.platform.Equals(RuntimePlatform.OSXEditor))
        {
            if (GUI.Button(this.button_sound_rect, this.sound_temp_texture))
            {
                this.ActivarDesactivarSonidos(!this.sound);
                PlayerPrefs.SetString(Sound.GAME_PREFS_SOUND, this.sound.ToString());
                PlayerPrefs.Save();
            }
        }
        else
        {
            GUI.DrawTexture(this.button_sound_rect, this.sound_temp_texture);
        }
    }

    /// <summary>
    /// This also saves the preference, so the call from Awake writes back the value it just read.
    /// </summary>
    public virtual void ActivarDesactivarSonidos(bool activar)
    {
        this.sound = activar;
        this.sound_temp_texture = !this.sound ? this.sound_off_texture : this.sound_on_texture;
        AudioListener.volume = (float)(!activar ? 0 : 1);
        PlayerPrefs.SetString(Sound.GAME_PREFS_SOUND, this.sound.ToString());
        PlayerPrefs.Save();
    }

    public virtual bool IsSoundOn()
    {
        return this.sound;
    }

    /// <summary>
    /// Before the first Update this returns an all-zero rect.
    /// </summary>
    public virtual Rect GetButtonSoundRect()
    {
        return this.button_sound_rect;
    }
}
