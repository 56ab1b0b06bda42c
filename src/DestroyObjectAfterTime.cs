/*
 * Destroys its object once more than timeDestroy seconds, 3 by default, have passed since Start.
 */
using UnityEngine;

public class DestroyObjectAfterTime : MonoBehaviour {
	public float timeDestroy = 3;
	private float currentTimeDestroy;
	
	public virtual void Start () {
		currentTimeDestroy = Time.time;
	}
	
	public virtual void Update () {
		if(!((Time.time - currentTimeDestroy) <= timeDestroy)){
			Destroy(gameObject);
		}
	}
}
