/*
 * Every 0.3 s picks the next colour from Globals.coloresBolas, wrapping after index 4. Update
 * moves the material 30% of the way toward it each frame.
 */
using UnityEngine;

public class BolaMultiColor : MonoBehaviour {
	private float changeTimeColor = 0.3f;
	private Color currentColor;
	private int index;
	
	public virtual void Start () {
		InvokeRepeating("ChangeCurrentColor", changeTimeColor, changeTimeColor);
	}
	
	public virtual void Update () {
		transform.renderer.material.color = Color.Lerp(transform.renderer.material.color, currentColor, 0.3f);
	}
	
	public virtual void ChangeCurrentColor () {
		index = ((index >= 4) ? 0 : (index + 1));
		currentColor = (Color)Globals.coloresBolas[((index >= 4) ? 0 : (index + 1))];
	}
	
	public virtual void OnDestroy () {
		CancelInvoke("ChangeCurrentColor");
	}
}
