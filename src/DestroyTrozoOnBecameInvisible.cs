/*
 * Destroys this fragment as soon as no camera renders it.
 */
using UnityEngine;

public class DestroyTrozoOnBecameInvisible : MonoBehaviour {
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnBecameInvisible () {
		Destroy(gameObject);
	}
}
