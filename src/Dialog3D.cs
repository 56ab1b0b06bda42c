/*
 * Runs a 3D pause dialog that follows the main camera. Start finds Main, creates the dark
 * background and a downward spotlight, and fills the button labels from XmlLector with default
 * texts. Update fades everything in and raycasts while the mouse is held. On3DTouch handles the
 * menu and continue buttons once each, then calls back into Main. OnDestroy removes the light and
 * background it created.
 */
using UnityEngine;
using System.Collections;

public class Dialog3D : MonoBehaviour {
	private GameObject luz;
	public GameObject backGroundAlphaBlackPrefab;
	private GameObject backGroundAlphaBlack;
	private Color color;
	private GameObject botonMenu;
	private GameObject botonContinuar;
	private TextMesh textoMenu;
	private TextMesh textoContinuar;
	public Color colorBotonOn;
	public bool menuButtonPressed;
	public bool continueButtonPressed;
	private Main main;
	
	private XmlLector str;

	public virtual void Start () {
		main = ((Main)GameObject.Find("Script").GetComponent("Main"));
		
		str = ((XmlLector)GameObject.Find("Strings").GetComponent(typeof(XmlLector)));
		
		backGroundAlphaBlack = (GameObject)Instantiate(backGroundAlphaBlackPrefab, backGroundAlphaBlackPrefab.transform.position, backGroundAlphaBlackPrefab.transform.rotation);
		backGroundAlphaBlackPrefab = null;
		
		botonMenu = GameObject.Find("BotonMenuDialogo");
		botonContinuar = GameObject.Find("BotonContinuarDialogo");
		textoMenu = (TextMesh)GameObject.Find("BotonTextoMenu").GetComponent(typeof(TextMesh));
		textoMenu.text = XmlLector.GetString("menu", "MENU", false).ToUpper();
		textoContinuar = (TextMesh)GameObject.Find("BotonTextoContinuar").GetComponent(typeof(TextMesh));
		textoContinuar.text = XmlLector.GetString("continue", "CONTINUE", false);
		luz = new GameObject("SpotLight");
		Vector3 angulos = luz.transform.eulerAngles;
		angulos.x = 90;
		luz.transform.eulerAngles = angulos;
		luz.AddComponent(typeof(Light));
		Light light = (Light)luz.GetComponent("Light");
		light.type = LightType.Spot;
		light.intensity = 3f;
		light.spotAngle = 90f;
		light.range = 120f;
	}
	
	public virtual void Update () {
		if(Input.GetMouseButton(0)){
			// A new coroutine starts every frame the button is held. The pressed flags keep each
			// action from running more than once.
			StartCoroutine(On3DTouch(Input.mousePosition));
		}		
		// The dialog sits 80 units below the camera, the light 50 above the dialog, and the
		// background 20 below it.
		transform.position = Camera.main.transform.position;
		
		Vector3 to = transform.position;
		to.y -= 80;
		transform.position = to;
		luz.transform.position = transform.position;
		Vector3 to2 = luz.transform.position;
		to2.y = transform.position.y + 50f;
		luz.transform.position = to2;
		
		backGroundAlphaBlack.transform.position = transform.position;
		to.y = backGroundAlphaBlack.transform.position.y - 20;
		backGroundAlphaBlack.transform.position = to;
		
		// Lerping 10% toward alpha 2 lets alpha pass 1 in a finite number of frames. From 0 it is
		// 2(1 - 0.9^n), which first exceeds 1 at n = 7, and fading then stops.
		if(gameObject.renderer.material.color.a <= 1){
			backGroundAlphaBlack.renderer.material.color = Color.Lerp(backGroundAlphaBlack.renderer.material.color, new Color(backGroundAlphaBlack.renderer.material.color.r, backGroundAlphaBlack.renderer.material.color.g, backGroundAlphaBlack.renderer.material.color.b, 1f), 0.05f);
		
			FadeOn(gameObject);
			FadeOn(botonMenu);
			FadeOn(botonContinuar);
		}
		textoMenu.color = Color.Lerp(textoMenu.color, new Color(textoMenu.color.r, textoMenu.color.g, textoMenu.color.b, 2f), 0.05f);
		textoContinuar.color = Color.Lerp(textoContinuar.color, new Color(textoContinuar.color.r, textoContinuar.color.g, textoContinuar.color.b, 2f), 0.05f);
	}
	
	public virtual IEnumerator On3DTouch (Vector3 pos) {
			RaycastHit hit = new RaycastHit();
			Ray ray = Camera.main.ScreenPointToRay(pos);
			
			if(Physics.Raycast(ray, out hit)){
				if(hit.transform.tag == "BotonMenu"){
					if(!menuButtonPressed){
						menuButtonPressed = true;
						// WaitForSeconds uses scaled time, so timeScale must be 1 for the 0.1 s
						// tint pause to end while the game is paused.
						Time.timeScale = 1;
						hit.transform.renderer.material.color = colorBotonOn;
						yield return new WaitForSeconds(0.1f);
						main.OnMenuDialogTouch(true);
					}
				}
				else{
					if(hit.transform.tag == "BotonContinuar"){
						if(!continueButtonPressed){
							continueButtonPressed = true;
							Time.timeScale = 1;
							hit.transform.renderer.material.color = colorBotonOn;
							yield return new WaitForSeconds(0.1f);
							main.OnContinueDialogTouch();
						}
					}
				}
			}
	}
	
	public virtual void OnDestroy () {
		// The background is destroyed only when the light exists, since both are created together
		// in Start.
		if(luz){
			Destroy(luz.gameObject);
			Destroy(backGroundAlphaBlack.gameObject);
		}
	}
	
	public virtual void FadeOn (GameObject obj) {
		obj.renderer.material.color = Color.Lerp(obj.renderer.material.color, new Color(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, 2f), 0.1f);
	}
	
	public virtual void FadeOff (GameObject obj) {
		obj.renderer.material.color = Color.Lerp(obj.renderer.material.color, new Color(obj.renderer.material.color.r, obj.renderer.material.color.g, obj.renderer.material.color.b, 0f), 0.1f);
	}
}
