/*
 * Once more than timeDestroy seconds, 5 by default, have passed since Start, turns off the
 * collider every frame.
 */
using UnityEngine;

public class DisableColliderAfterTime : MonoBehaviour {
	public float timeDestroy = 5;
	private float currentTimeDestroy;
	
	public virtual void Start () {
		currentTimeDestroy = Time.time;
	}
	
	public virtual void Update () {
		if(!((Time.time - currentTimeDestroy) <= timeDestroy)){
			transform.collider.enabled = false;
		}
	}
}
