/*
 * Shows a floating points label. Start spawns a separate TextMesh from the prefab 20 units above
 * this object. Update fades its alpha up, holds it for one second, fades it out and then destroys
 * this object. Each frame it also moves this object upward and grows the text's character size.
 */
using System;
using UnityEngine;

[Serializable]
public class Puntos : MonoBehaviour
{
    private Color colorPuntos;

    private TextMesh textMesh;

    public TextMesh textMeshPrefab;

    private float timePoints;

    private float currentTimePoints;

    private bool contar;

    public Puntos()
    {
        this.timePoints = 1;
    }

    public virtual void Start()
    {
        this.textMesh = (TextMesh)UnityEngine.Object.Instantiate(textMeshPrefab, new Vector3(this.transform.position.x, this.transform.position.y + 20, 0), textMeshPrefab.transform.rotation);
        // The target alpha is 2, above the visible maximum, so the lerp crosses 1 in a few frames.
        // Starting from 0, alpha after n frames is 2(1−0.9ⁿ), which reaches 1 at the seventh
        // frame.
        this.colorPuntos = new Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 2);
    }

    public virtual void Update()
    {
        if (!this.contar)
        {
            if (!(this.textMesh.color.a > 1)) this.FadeOn();

            // The lerp toward 2 passes 1 without landing on it, so the hold starts once alpha has
            // reached 1.
            if (this.textMesh.color.a >= 1)
            {
                this.currentTimePoints = Time.time;
                this.contar = true;
            }
        }
        else if (!(Time.time - this.currentTimePoints <= this.timePoints))
        {
            // Alpha shrinks by 10% per frame, so from 1 it falls below 0.1 after 22 frames.
            this.FadeOff();
            // Destroyed once the fade-out is done; the spawned TextMesh is a separate object that
            // this destroy does not touch.
            if (this.textMesh.color.a < 0.1) UnityEngine.Object.DestroyObject(this.gameObject);
        }

        // This moves this object at 15 units per second, not the spawned text.
        this.transform.Translate(Vector3.up * Time.deltaTime * 15);
        // The character size grows by 20 per second.
        this.textMesh.characterSize = this.textMesh.characterSize + 1 * Time.deltaTime * 20;
    }

    public virtual void FadeOn()
    {
        this.textMesh.color = Color.Lerp(this.textMesh.color, new Color(this.colorPuntos.r, this.colorPuntos.g, this.colorPuntos.b, 2), 0.1f);
    }

    public virtual void FadeOff()
    {
        this.textMesh.color = Color.Lerp(this.textMesh.color, new Color(this.colorPuntos.r, this.colorPuntos.g, this.colorPuntos.b, 0), 0.1f);
    }
}
