using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Moves the object by direction per second when translateToDestroy is set, and optionally spins
/// it.
/// </summary>
[Serializable]
public class Translate : MonoBehaviour
{
    public Vector3 direction;

    public bool rotate;

    private Vector3 rotacion;

    private float speedRotation;

    public bool translateToDestroy;

    public Translate()
    {
    }

    public virtual void Start()
    {
        this.speedRotation = 50;
        // The int overload of Random.Range excludes the max, so each axis is -1 or 0 and never
        // positive; using Start's deltaTime fixes the spin step for good.
        this.rotacion = new Vector3(UnityEngine.Random.Range(-1, 1) * Time.deltaTime * this.speedRotation, UnityEngine.Random.Range(-1, 1) * Time.deltaTime * this.speedRotation, UnityEngine.Random.Range(-1, 1) * Time.deltaTime * this.speedRotation);
    }

    public virtual void Update()
    {
        if (this.translateToDestroy) ((Component)this).transform.Translate(new Vector3(this.direction.x * Time.deltaTime, this.direction.y * Time.deltaTime, this.direction.z * Time.deltaTime));
        if (this.rotate) ((Component)this).transform.Rotate(this.rotacion);
    }
}
