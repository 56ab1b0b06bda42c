using System;
using UnityEngine;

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
        // The int overload of Random.Range excludes the max, so each axis is -1, 0 or 1; the spin
        // is in degrees per second.
        this.rotacion = new Vector3(UnityEngine.Random.Range(-1, 2) * this.speedRotation, UnityEngine.Random.Range(-1, 2) * this.speedRotation, UnityEngine.Random.Range(-1, 2) * this.speedRotation);
    }

    public virtual void Update()
    {
        if (this.translateToDestroy) this.transform.Translate(new Vector3(this.direction.x * Time.deltaTime, this.direction.y * Time.deltaTime, this.direction.z * Time.deltaTime));
        if (this.rotate) this.transform.Rotate(this.rotacion * Time.deltaTime);
    }
}
