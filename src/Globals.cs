/*
 * Holds static game state shared across scenes: the score, counts of visible and lost balls with
 * their on-screen TextMesh labels, ball velocities and colours, and interstitial timing. The
 * counter methods change a count and then write it to its label. A label that is still null is
 * looked up by GameObject name and cached. There are also helpers for detecting the editor and
 * finding direct children.
 */
using UnityEngine;

public static class Globals
{
		static public double puntos;
		static public double puntosTemp;
		
		static public int bolasVisibles;
		static public int bolasPerdidas;
		
		static public TextMesh textoBolasVisibles;
		static public TextMesh textoBolasPerdidas;
		
		static public bool lanzandoBolasEnCubo;
	
		static public Vector3[] vel;
		static public Color32[] coloresBolas;
		
		static public float last_intersticial_show;

        public const int points_to_next_level = 1000;
        public static bool mostre_intersticial;
        public static bool mostrando_intersticial;
        public static int acumulate_points;
        public static int puntosPorBolaRota = 5;//Points por bola rota
        public static float volumenEfectos = 0.6f;//Value from 0 to 1

        public static int interval_intersticial = 7;//seconds
        /// <summary>
        /// Starts equal to the interval, so the counter begins already at 7 seconds.
        /// </summary>
        public static int lapsed_time_intersticial = interval_intersticial;

        public static void DeductVisibleBall()
        {
            // Keeps the count from going below zero. If "BolasVisiblesText" is not in the scene,
            // the count still drops but nothing is shown.
            if(bolasVisibles>0)
            {
                bolasVisibles--;
			
                if(textoBolasVisibles == null)
                {
                    var go = GameObject.Find("BolasVisiblesText");
				
                    if(go!=null)
                    {
                        textoBolasVisibles = go.GetComponent(typeof(TextMesh)) as TextMesh;
					
                        textoBolasVisibles.text = string.Empty+bolasVisibles;
					
                        go = null;
                    }
                }else 
                {
                    textoBolasVisibles.text = string.Empty+bolasVisibles;
                }
            }
        }


		public static void AddVisibleBall()
		{
				bolasVisibles++;
				
				// Does no lookup of its own, so the label only updates once another call has
				// cached it.
				if(textoBolasVisibles!=null)
					textoBolasVisibles.text = string.Empty+bolasVisibles;
		}
		
		public static void AddLostBall()
		{
			bolasPerdidas++;
			
			if(textoBolasPerdidas!=null)
				textoBolasPerdidas.text = string.Empty+bolasPerdidas;
			
			// On the first call, finds "BolasPerdidasText" and caches its TextMesh.
			if(textoBolasPerdidas == null)
			{
				var go = GameObject.Find("BolasPerdidasText");
				
				if(go!=null)
				{
					textoBolasPerdidas = go.GetComponent(typeof(TextMesh)) as TextMesh;
					
					textoBolasPerdidas.text = string.Empty+bolasPerdidas;
					
					go = null;
				}
			}else 
			{
				textoBolasPerdidas.text = string.Empty+bolasPerdidas;
			}
		}
		
		public static bool TestingInEditor()
		{
			// Returns true only in the Windows or macOS editor.
			var enEditor = Application.platform.Equals(RuntimePlatform.WindowsEditor);
			
			if(enEditor == false)
			{
				enEditor = Application.platform.Equals(RuntimePlatform.OSXEditor);
			}
			
			return enEditor;
		}
		
		public static Transform GetChildByName(Transform parent,string name)
		{
			foreach(Transform tr in parent)
			{
				// Prefix match on direct children in order, so "Ball" also matches "Ball2".
				// Returns null if no child matches.
				if(tr.transform.name.StartsWith(name))
					return tr;
			}
			
			return null;
		}
		
		
		public static Transform GetChildByTag(Transform parent,string tag)
		{
			foreach(Transform tr in parent)
			{
				// Exact tag match on direct children only.
				if(tr.transform.tag==tag)
					return tr;
			}
			
			return null;
		}
		
}
