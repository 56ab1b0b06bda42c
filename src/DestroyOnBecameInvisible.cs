/*
 * Destroys its object as soon as no camera renders it.
 */
using UnityEngine;

public class DestroyOnBecameInvisible : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
