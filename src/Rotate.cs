/*
 * Spins this object by the rotation vector every frame, with no time scaling, but only while its
 * Light component is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotate : MonoBehaviour
{
    public Vector3 rotation;

    private Light luz;

    public Rotate()
    {
    }

    public virtual void Start()
    {
        this.luz = (Light)this.GetComponent("Light");
    }

    public virtual void Update()
    {
        if (this.luz.enabled) this.transform.Rotate(this.rotation);
    }
}
