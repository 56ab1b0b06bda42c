/*
 * A fragment piece that, when destroyAfterTime is set, disables its collider 0.2 s after Start.
 * When no camera sees it any more, it destroys itself, and also its parent if that parent has
 * fewer than five children.
 */
using System;
using UnityEngine;

[Serializable]
public class Trozo : MonoBehaviour
{
    private float timeDestroy;

    public bool destroyAfterTime;

    public Trozo()
    {
        this.timeDestroy = 0.2f;
    }

    public virtual void Start()
    {
        // Invoke finds the method by name, so renaming DesactivarCollider breaks this silently.
        if (this.destroyAfterTime) this.Invoke("DesactivarCollider", this.timeDestroy);
        this.renderer.enabled = true;
    }

    public virtual void Update()
    {
    }

    public virtual void DesactivarCollider()
    {
        if (this.transform.collider) this.transform.collider.enabled = false;
    }

    public virtual void OnBecameInvisible()
    {
        if (this.transform.parent.childCount < 5) UnityEngine.Object.DestroyObject(this.transform.parent.gameObject);
        UnityEngine.Object.DestroyObject(this.gameObject);
    }
}
