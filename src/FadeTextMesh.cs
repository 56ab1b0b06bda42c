/*
 * Fades a TextMesh in from transparent, holds it opaque for timePoints seconds, then fades it out
 * and destroys its GameObject. Start zeroes the alpha, then Update runs ShowPunto every frame,
 * where contar switches from fading in to holding and fading out.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class FadeTextMesh : MonoBehaviour
{
    private TextMesh t;

    private float currentTimePoints;

    private float timePoints;

    private bool contar;

    public FadeTextMesh()
    {
        this.timePoints = 0.3f;
    }

    public virtual void Start()
    {
        this.t = (TextMesh)this.GetComponent("TextMesh");
        Color c = this.t.color;
        c.a = 0;
        this.t.color = c;
    }

    public virtual void Update()
    {
        this.ShowPunto();
    }

    public virtual void ShowPunto()
    {
        if (this.t != null)
        {
            if (!this.contar)
            {
                if (this.t.color.a < 1.0)
                {
                    this.FadeOn();
                }
                else
                {
                    // The 0.3 second hold starts counting once alpha reaches 1.
                    this.currentTimePoints = Time.time;
                    this.contar = true;
                }
            }
            else if ((double)Time.time - (double)this.currentTimePoints > (double)this.timePoints)
            {
                this.FadeOff();
                if (this.t.color.a < 0.1)
                {
                    UnityEngine.Object.DestroyObject(this.gameObject);
                }
            }
            // The text grows 0.5 every frame in every phase.
            this.t.characterSize = this.t.characterSize + 0.5f;
        }
    }

    public virtual void FadeOn()
    {
        // Aiming at alpha 2 lets the 5% step actually reach 1.
        this.t.color = Color.Lerp(this.t.color, new Color(this.t.color.r, this.t.color.g, this.t.color.b, 2), 0.05f);
    }

    public virtual void FadeOff()
    {
        // Aiming at -1 lets alpha drop below 0.1 for destruction.
        this.t.color = Color.Lerp(this.t.color, new Color(this.t.color.r, this.t.color.g, this.t.color.b, -1), 0.05f);
    }

    public virtual void Main()
    {
    }
}
