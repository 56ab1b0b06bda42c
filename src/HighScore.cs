using UnityEngine;
using System;
using System.Collections;
 [System.Serializable]
public class HighScore : MonoBehaviour
{
	
	private float time;
	
	private string key_name1 = "n_a_m_e_1";
	private string key_name2 = "n_a_m_e_2";
	private string key_name3 = "n_a_m_e_3";
	
	private string[] names;
	private int[] points;
	private string textFromWWW;
	 
	private string url = "http://highscore.example";
	private bool leyendo=false;
	
	public GUIText depurador;
	
	private int ultimoRecord;
	private string valores = null;
	
	private bool datosRellenos = false;
	
	private bool guardadoHighscore = false;
    public static string GAME_PREFS_RECORD_YOU_POINTS = "Game_Bubble_Shooter_Record_you_points";
	
	
	// Use this for initialization
	public virtual void Start ()
	{
		names = new string[3];
		points = new int[3];
        //names[0] or 1 or 2,etc... sera el nombre en la posicion primera, segunda o tercera

        ultimoRecord = PlayerPrefs.GetInt(GAME_PREFS_RECORD_YOU_POINTS, 0);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// We should only read the highscore if we haven't read it once
		if(valores==null && !leyendo && ConectadoAinternet() != NetworkReachability.NotReachable)
		{
			leyendo = true;
			StartCoroutine(ReadHighscore());
		}
		
	}
	
	/// <summary>
	/// What we are going to do is call the PHP script that retrieves the scores.
	/// It will return the scores as a string and then we parse them into names and points.
	/// </summary>
	/// <returns>
	/// The highscore.
	/// </returns>
	 public virtual IEnumerator ReadHighscore()
	{
		WWW www = new WWW(url+ "/leerHighscore.php");
		
		// Wait until the download is done
		yield return www;
		
		// A failed read leaves valores null, so Update reads again.
		if(!string.IsNullOrEmpty(www.error))
		{
			leyendo = false;
			yield break;
		}
		
		valores = www.text;
		
		// Each line should hold one rank, such as "n_a_m_e_1=Ann, p_o_i_n_t_s_1=120." Lines are
		// matched by substring, so any line containing "1=" is parsed as rank one.
		string[] lines = valores.Split("\n"[0]);
		
		foreach(string line in lines)
		{
			if(line.Contains("1="))
			{
				UnityEngine.Debug.Log("Entro en bucle leyendo highscore en linea 1");
				names[0] = SubStringCustom(line, "1=", ",");
				// int.Parse throws on a non-numeric value, and the coroutine then stops with
				// valores already set, so Update never retries.
				points[0] = int.Parse(SubStringCustom(line, ", p_o_i_n_t_s_1=", "."));
			}
			if(line.Contains("2="))
			{
				names[1] = SubStringCustom(line, "2=", ",");
                points[1] = int.Parse(SubStringCustom(line, ", p_o_i_n_t_s_2=", "."));

                UnityEngine.Debug.Log("relleno points2 en highscore "+points[1]);
			}
            if (line.Contains("3="))
            {
                names[2] = SubStringCustom(line, "3=", ",");
                points[2] = int.Parse(SubStringCustom(line, ", p_o_i_n_t_s_3=", "."));
            }
		}
		
		// Only a non-empty first name counts as loaded data.
		if(!string.IsNullOrEmpty(names[0]))
			datosRellenos = true;
	}
	
	
	/// <summary>
	/// This coroutine will send the player's current score to the php script
	/// which will save it to our online DB.
	/// </summary>
	/// <returns>
	/// The points.
	/// </returns>
	 public virtual IEnumerator SavePoints()
	{
		// This connects to a server side php script that will save the names and scores.
		// Supply it with a string representing the players name and the players score.
		var texto = url + "/guardarHighscore.php?"+key_name1+"="+Uri.EscapeDataString(names[0] ?? "")+"&p_o_i_n_t_s_1="+points[0]+
			"&"+key_name2+"="+Uri.EscapeDataString(names[1] ?? "")+"&p_o_i_n_t_s_2="+points[1]+
				"&"+key_name3+"="+Uri.EscapeDataString(names[2] ?? "")+"&p_o_i_n_t_s_3="+points[2];
		
		WWW wwwSave = new WWW(texto);
		
		// wait until the upload has been completed before we continue on.
		yield return wwwSave;
		
		UnityEngine.Debug.Log("Guardo: "+texto);
	}
	
    public virtual void SaveYouPoints(int puntos)
    {
        // Writes only when the score strictly beats the stored one.
        if (PlayerPrefs.GetInt(GAME_PREFS_RECORD_YOU_POINTS, 0) < puntos)
        {
            PlayerPrefs.SetInt(GAME_PREFS_RECORD_YOU_POINTS, puntos);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A score of zero or less is never a record. Otherwise it is a record when it is strictly
    /// above any stored rank, so ties never count.
    /// </summary>
    public virtual bool NuevoRecord()
    {
        bool nuevo = Globals.puntos > 0;

        if (nuevo)
        {
            nuevo = Globals.puntos > points[0];
            if (!nuevo)
            {
                nuevo = Globals.puntos > points[1];
            }
            if (!nuevo)
            {
                nuevo = Globals.puntos > points[2];
            }
        }

        return nuevo;
    }

    public virtual void UpdateHighScore(string nameRecordTemp)
    {
        bool modified;

        modified = false;

        // Ranks shift from the bottom up, so each value is copied before it is overwritten. For
        // example, with 300/200/100 and a score of 350, the result is 350/300/200.
        if (Globals.puntos > points[0])
        {
            points[2] = points[1];
            names[2] = names[1];

            points[1] = points[0];
            names[1] = names[0];

            // The cast drops the fraction, so 120.9 is stored as 120.
            points[0] = (int)Globals.puntos;
            names[0] = nameRecordTemp;
            modified = true;
        }
        else if (Globals.puntos > points[1])
        {
            points[2] = points[1];
            names[2] = names[1];

            points[1] = (int)Globals.puntos;
            names[1] = nameRecordTemp;
            modified = true;
        }
        else if (Globals.puntos > points[2])
        {
            points[2] = (int)Globals.puntos;
            names[2] = nameRecordTemp;
            modified = true;
        }
        
        // The upload happens only when a rank changed.
        if(modified)
        StartCoroutine(SavePoints());
    }
	
    /// <summary>
    /// Returns the text between the first occurrence of desde and the next occurrence of hasta.
    /// With "n_a_m_e_1=Ann, p_o_i_n_t_s_1=120." the pair "1=" and "," gives "Ann". A missing hasta
    /// makes Substring throw.
    /// </summary>
    public virtual string SubStringCustom(string texto, string desde, string hasta)
    {
        string resto = texto.Substring(texto.IndexOf(desde) + desde.Length);

        return resto.Substring(0, resto.IndexOf(hasta));
    }
	
    public virtual void GUILabelWithShadow(Color color,Rect rect,string str)
    {
        // The black copy offset by one pixel is drawn first so the coloured label sits on top. The
        // skin's label colour is left set to color afterwards.
        GUI.skin.label.normal.textColor = Color.black;
        GUI.Label(new Rect(rect.x + 1, rect.y + 1, rect.width, rect.height), str);
        GUI.skin.label.normal.textColor = color;
        GUI.Label(rect, str);
    }

    public virtual void OnGUI()
    {

    }

    public virtual NetworkReachability ConectadoAinternet()
    {
        return Application.internetReachability;
    }

    public virtual bool DataFilled()
    {
        return datosRellenos;
    }

    public virtual string[] GetNames()
    {
        return names;
    }

    public virtual int[] GetPoints()
    {
        return points;
    }

    public virtual int GetYouPoints()
    {
        return PlayerPrefs.GetInt(GAME_PREFS_RECORD_YOU_POINTS, 0);
    }

    public virtual void Main()
    {
    }

}
