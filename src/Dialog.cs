/*
 * Draws a centred IMGUI dialog while Show(true) is set. Callers set the text with SetMessage, set
 * button labels with SetPositiveButton and SetNegativeButton, then poll IsOkPressed and
 * IsCancelPressed. Start looks for a "Strings" object, and if it is missing an error is logged
 * every frame.
 */
using UnityEngine;

public class Dialog : MonoBehaviour {
	private bool okPressed;
	private bool cancelPressed;
	private string mensaje;
	private bool positiveButton;
	private bool negativeButton;
	private string positiveString = "Ok";
	private string negativeString = "Cancel";
	private bool show;
	private XmlLector str;
	
	public Font fuenteTexto;
	public Font fuenteBoton;
	public Texture fondoDialogo;
	public Texture fondoBotonPositivoOff;
	public Texture fondoBotonPositivoOn;
	public GUISkin dialogSkin;
	public GUISkin menuBotonSkin;
	public AudioSource botonClick;
	private bool error;

	public virtual void Start () {
		GameObject go = null;
		go = GameObject.Find("Strings");
		
		if(go != null)
			this.str = ((XmlLector)GameObject.Find("Strings").GetComponent("XmlLector"));
		else
			this.error = true;
	}
	
	public virtual void Update () {
		if(error)
			Debug.LogError("¡¡AGREGA LAS TRADUCCIONES!!");
	}
	
	public virtual void OnGUI () {
		if(show){
			GUI.skin = dialogSkin;
			GUI.DrawTexture(new Rect((Screen.width / 2 - 150), (Screen.height / 2 - 60), 300f, 150f), fondoDialogo);
			GUI.skin.button.font = fuenteTexto;
			GUI.Label(new Rect((Screen.width / 2 - 145), (Screen.height / 2 - 50), 290f, 120f), mensaje);
			GUI.skin = menuBotonSkin;
			
			// The Ok button is centred when alone and moves left when a negative button is shown.
			Rect rect = (!negativeButton) ? new Rect((Screen.width / 2 - 35), (Screen.height / 2 + 25), 70f, 50f) : new Rect((Screen.width / 2 - 100), (Screen.height / 2 + 25), 70f, 50f);
			// RepeatButton reports true only while held, so each flag is true only during those
			// OnGUI passes. While hidden, the flags keep their last values. An empty label falls
			// back to "Ok" or "Cancel".
			if(GUI.RepeatButton(rect, ((this.positiveString != string.Empty) ? this.positiveString : "Ok"))){
				this.okPressed = true;
			}
			else{
				this.okPressed = false;
			}
			
			if(this.negativeButton){
				if(GUI.RepeatButton(new Rect((Screen.width / 2 - 25), (Screen.height / 2 + 25), 130f, 50f), ((this.negativeString != string.Empty) ? this.negativeString : "Cancel"))){
					cancelPressed = true;
				}
				else{
					cancelPressed = false;
				}
			}
		}
	}
	
	public virtual bool IsOkPressed () {
		return okPressed;
	}
	
	public virtual bool IsCancelPressed () {
		return cancelPressed;
	}
	
	public virtual void SetPositiveButton (string str) {
		positiveString = str;
		positiveButton = true;
	}
	
	public virtual void SetNegativeButton (string str) {
		negativeString = str;
		negativeButton = true;
	}
	
	public virtual void SetMessage (string str) {
		mensaje = str;
	}
	
	public virtual void Show (bool result) {
		show = result;
	}
}
