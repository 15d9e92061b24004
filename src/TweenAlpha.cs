using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the alpha of its target (a SpriteRenderer, a UI Graphic, a CanvasGroup or a text with a colour) from "from"
/// to "to": by default it fades the target in.
/// </summary>
public class TweenAlpha : TweenComponent
{
    public float from = 0f;
    public float to = 1f;
    public GameObject target;

    protected override void Capture()
    {
        Apply(0f);
    }

    protected override void Apply(float t)
    {
        float alpha = Mathf.Lerp(from, to, t);
        GameObject g = target != null ? target : gameObject;
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is SpriteRenderer sr) { Color col = sr.color; col.a = alpha; sr.color = col; }
            else if (c is Graphic gr) { Color col = gr.color; col.a = alpha; gr.color = col; }
            else if (c is CanvasGroup cg) cg.alpha = alpha;
            else if (c is TMPro.TMP_Text tx) { Color col = tx.color; col.a = alpha; tx.color = col; }
        }
    }
}
