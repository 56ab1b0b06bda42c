/*
 * Simulates one glass ball and its scoring. A ball spawned at x <= -550 is a launcher ball: OnGame
 * pushes it right every half second until it passes x -435, then counts it as visible and enables
 * collisions; other balls can collide at once. When two "BolaCristal" balls hit hard enough, Break
 * marks each unbroken one, swaps its mesh for its child fragments, adds points and asks Main to
 * update difficulty. Every frame EnCubo shows the floating point text and removes spent or fallen
 * balls. All score and ball counts live in the shared Globals fields.
 */
using UnityEngine;

public class Bola : MonoBehaviour {
	private Main main;
	private int velocidadBola = 0;
	private Bola scriptParent;
	private int bolasRotas = 0;
	private GUIText depurador;

	private TextMesh textMesh;
	private TextMesh textMeshBonus;
	public TextMesh textMeshPrefab;
	private float currentTimePoints;
	private bool contar;
	private int puntosBonus = 20;
	private bool bonusFinish;
	
	public GameObject smokePrefab;
	private int velocidadBolaParaExplotar = 250;
	
	private float currentTime;
	private float currentTimeDestroy;
	private bool broken;
	private bool enSuelo;
	private GameObject smokeInstance;
	private float timePoints = 2;
	private bool borradaDeLanzadera;
	
	public GameObject smoke;
	public bool instanciadaEnLanzadera;
	public Color colorPuntos;
	private bool puntoMostrado;
	private bool puntoBonusMostrado;
	private bool bolaSumada;
	private bool bolaRestada;
	private bool detectarColisiones;
	
	private bool lastInstantiateBall;
	
	public AudioClip choqueCristal;
	public AudioClip cristal;
	
	public virtual void Start () {
		// GetComponent returns the first Bola on this object. Break uses it to check this ball's
		// own broken flag.
		scriptParent = (Bola)GetComponent(typeof(Bola));
		
		// InvokeRepeating with delay 0 runs OnGame at once and then every 0.5 s for the ball's
		// whole life.
		if(transform.position.x <= -550f){
			instanciadaEnLanzadera = true;
			InvokeRepeating("OnGame", 0, 0.5f);
		}
		else{
			detectarColisiones = true;
		}		
	}
	
	public virtual void Update () {
		EnCubo();
	}
	
	public virtual void ReproducirCristal () {
		audio.PlayOneShot(cristal, Globals.volumenEfectos);
	}
	
	public virtual void ReproducirChoqueCristal () {
		audio.PlayOneShot(choqueCristal, Globals.volumenEfectos);
	}
	
	public virtual void OnGame () {
		if(instanciadaEnLanzadera){
			// bolaSumada is shared with OnBecameVisible, so a ball is added to the visible count
			// only once. The last ball of a launch, set through SetLastInstantiateBall, also
			// clears Globals.lanzandoBolasEnCubo.
			if(transform.position.x > -435f){
				if(!bolaSumada){
					bolaSumada = true;				
					Globals.AddVisibleBall();
					if(lastInstantiateBall)
						Globals.lanzandoBolasEnCubo = false;
				}
				
				detectarColisiones = true;
			}
			else{		
				rigidbody.AddForce((Vector2.right * 150f));
			}
		}
	}
	
	public virtual void EnCubo () {
		// The speed is truncated to an int and kept for OnCollisionEnter, which compares it with
		// velocidadBolaParaExplotar.
		velocidadBola = (int)rigidbody.velocity.magnitude;
		if(broken){
			// The "+points" text appears 150 units above the ball. It starts fully transparent,
			// and puntoMostrado keeps it from being created twice.
			if(textMesh == null && !puntoMostrado){
				puntoMostrado = true;
				textMesh = (TextMesh)Instantiate(textMeshPrefab, new Vector3(transform.position.x, (transform.position.y + 150f), transform.position.z), textMeshPrefab.transform.rotation);
				textMesh.text = ("+" + Globals.puntosPorBolaRota);
				textMesh.color = colorPuntos;
				var colorTexto = textMesh.color;
				colorTexto.a = 0;
				textMesh.color = colorTexto;
			}
			
			// After a break the fragments are the ball's children. The ball object is destroyed
			// once fewer than two of them remain.
			if(transform.childCount < 2){
				Destroy(gameObject);
			}
		}
		else{
			// Falling below this height counts as a lost ball. bolaRestada is shared with
			// OnBecameInvisible, so if that fires first, the lost count and the point penalty here
			// are skipped.
			if(transform.position.y < -16.63873f){	
				if(!bolaRestada){
					bolaRestada = true;										
					Globals.DeductVisibleBall();
					Globals.AddLostBall();
					Globals.puntos = (Globals.puntos - Globals.puntosPorBolaRota);
				}
				// The text is created on the first frame and relabelled red "-points" on later
				// frames, with alpha reset to 0 each time.
				if(textMesh == null){
					if(!puntoMostrado){
						puntoMostrado = true;
						textMesh = (TextMesh)((TextMesh)Instantiate(textMeshPrefab, new Vector3(transform.position.x, (transform.position.y + 200f), transform.position.z), textMeshPrefab.transform.rotation)).GetComponent(typeof(TextMesh));
					}
				}
				else{
					textMesh.text = ("-" + Globals.puntosPorBolaRota);
					this.colorPuntos = Color.red;									
					textMesh.color = Color.red;
					var colorTexto = textMesh.color;
					colorTexto.a = 0;
					textMesh.color = colorTexto;
				}
			}
		}
	}
	
	public virtual void OnCollisionEnter (Collision col) {		
		// instanciadaEnLanzadera stays true, so a launcher ball never breaks through its own
		// handler. The other ball's handler can still break it.
		if(detectarColisiones && col.transform.tag == "BolaCristal" && !instanciadaEnLanzadera){
			if(col.rigidbody){
				ReproducirChoqueCristal();
				// Either speed above 250 is enough. For example, 240 against 260 breaks both
				// balls.
				int velocidadColision = Mathf.FloorToInt(col.rigidbody.velocity.magnitude);
				if(velocidadBola > velocidadBolaParaExplotar || velocidadColision > velocidadBolaParaExplotar){
					// A multicolour ball breaks with any ball. Otherwise both material colours
					// must be equal.
					if(((BolaMultiColor)col.transform.GetComponent(typeof(BolaMultiColor))) != null || ((BolaMultiColor)transform.GetComponent(typeof(BolaMultiColor))) != null){
						Break(col.transform, true);
					}
					else{
						if(col.transform.renderer.material.color == renderer.material.color){
							Break(col.transform, false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Both balls' handlers can fire for one contact. The IsBroken checks keep each ball from being
	/// scored twice.
	/// </summary>
	public virtual void Break (Transform objetoAjeno, bool multiColor) {
		if(!scriptParent.IsBroken()){
			ReproducirCristal();
			OnBreak(scriptParent, transform, multiColor);
		}
		
		Bola scriptCol = (Bola)objetoAjeno.GetComponent(typeof(Bola));
		if(!scriptCol.IsBroken()){
			ReproducirCristal();
			OnBreak(scriptCol, objetoAjeno, multiColor);
		}
	}
	
	public virtual void OnBreak (Bola script, Transform obj, bool multiColor) {
		script.SetBroken();
		bolasRotas++;
		obj.transform.renderer.enabled = false;
		int cont = 0;
		// Each child is enabled and given Globals.vel[cont] in child order, so Globals.vel needs
		// an entry for every child. In multicolour breaks the fragments take this ball's current
		// colour.
		foreach (Transform t in obj) {
			t.gameObject.SetActive(true);
			t.rigidbody.velocity = Globals.vel[cont];
			cont++;
			if(multiColor && t.renderer){
				t.transform.renderer.material.SetColor("_Color", transform.transform.renderer.material.color);
			}
		}
		Globals.puntos = (Globals.puntos + Globals.puntosPorBolaRota);
		Globals.acumulate_points = (Globals.acumulate_points + Globals.puntosPorBolaRota);
		// bolasRotas counts breaks made by this instance, so the bonus needs its third break. It
		// also needs this ball's own point text to exist, and it is paid at most once.
		if((bolasRotas > 2) && textMesh != null){
			bonusFinish = true;
			if(textMeshBonus == null && !puntoBonusMostrado){
				puntoBonusMostrado = true;
				textMeshBonus = (TextMesh)Instantiate(textMeshPrefab, new Vector3(transform.position.x, (transform.position.y + 150f), transform.position.z), textMeshPrefab.transform.rotation);
				textMeshBonus.text = ("BONUS +" + puntosBonus);
				Globals.puntos = (Globals.puntos + puntosBonus);
				Globals.acumulate_points = (Globals.acumulate_points + puntosBonus);
				textMeshBonus.color = Color.blue;
				var colorTexto = textMeshBonus.color;
				colorTexto.a = 0;
				textMeshBonus.color = colorTexto;
			}
		}
		var mainScript = ((Main)GameObject.Find("Script").GetComponent("Main"));
		mainScript.UpdateDifficulty();
	}
	
	public virtual void SetBroken () {
		currentTimeDestroy = Time.time;
		broken = true;
	}
	
	public virtual bool IsBroken () {
		return broken;
	}
	
	public virtual void OnBecameVisible () {
		if(!instanciadaEnLanzadera && !bolaSumada){
			bolaSumada = true;
			Globals.AddVisibleBall();
		}
	}
	
	/// <summary>
	/// Balls at y 500 or above are not destroyed when off screen. The visible count still drops,
	/// once.
	/// </summary>
	public virtual void OnBecameInvisible () {
		if(transform.position.y < 500f && !broken){
			Destroy(gameObject);
		}
		
		if(!bolaRestada){
			bolaRestada = true;										
			Globals.DeductVisibleBall();
		}
	}
	
	public virtual void SetLastInstantiateBall () {
		lastInstantiateBall = true;
	}
}
