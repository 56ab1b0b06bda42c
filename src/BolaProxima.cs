/*
 * Moves a queue of up to three waiting balls, tagged BolaProxima0 to 2, toward the front of the
 * launcher (negative z). Every 0.5 s EmpujarBola gives a free ball a small push, or releases a
 * frozen ball with a strong push once it is past its z threshold. Ball 0 freezes at the launcher
 * stop. Ball 1 freezes when it touches a frozen ball 0, and ball 2 when it touches a frozen ball
 * 1, so the queue stacks up.
 */
using UnityEngine;

public class BolaProxima : MonoBehaviour {
	public virtual void Start () {
		rigidbody.AddForce((Vector3.back * 2500f));
		InvokeRepeating("EmpujarBola", 0, 0.5f);
	}
	
	public virtual void Update () {
	}
	
	public virtual void EmpujarBola () {
		if(rigidbody.isKinematic){
			if(transform.tag == "BolaProxima0"){
				// Thresholds per tag: -54, 36 and 123. Untagged kinematic balls are left alone.
				if(transform.position.z > -54f){
					rigidbody.isKinematic = false;
					rigidbody.AddForce((Vector3.back * 2500f));
				}
			}
			else{
				if(transform.tag == "BolaProxima1"){
					if(transform.position.z > 36f){
						rigidbody.isKinematic = false;
						rigidbody.AddForce((Vector3.back * 2500f));
					}
				}
				else{
					if(transform.tag == "BolaProxima2"){
						if(transform.position.z > 123f){
							rigidbody.isKinematic = false;
							rigidbody.AddForce((Vector3.back * 2500f));
						}
					}
				}
			}
		}
		else{
			rigidbody.AddForce((Vector3.back * 500f));
		}
	}
	
	public virtual void OnDestroy () {
		if(transform.tag != "BolaProxima0"){
			CancelInvoke("EmpujarBola");
		}
	}
	
	public virtual void OnCollisionEnter (Collision col) {
		if(transform.tag == "BolaProxima0" && col.transform.tag == "TopeDelanteLanzadera"){
			rigidbody.isKinematic = true;
			CancelInvoke("EmpujarBola");
		}
		else{
			if(transform.tag == "BolaProxima1" && col.transform.tag == "BolaProxima0"){
				if(col.transform.rigidbody.isKinematic){
					rigidbody.isKinematic = true;
				}
			}
			else{
				if(transform.tag == "BolaProxima2" && col.transform.tag == "BolaProxima1"){
					if(col.transform.rigidbody.isKinematic){
						rigidbody.isKinematic = true;
					}
				}
			}
		}
	}
}
