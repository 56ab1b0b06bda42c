/*
 * Checks every frame and destroys the object once its particle system has stopped.
 */
using UnityEngine;

public class DestroyOnStop : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
		if(transform.gameObject.particleSystem.isStopped){
			Destroy(transform.gameObject);
		}
	}
}
