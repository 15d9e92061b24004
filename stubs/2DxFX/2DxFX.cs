// Stand-in for 2DxFX's smoke sprite effect: gives the sprite its own smoke material and pushes _Value2 to it each frame.
using UnityEngine;

[ExecuteInEditMode]
public class _2dxFX_Smoke : MonoBehaviour
{
    public float _Value2 = 1f;

    void Update()
    {
        var r = GetComponent<SpriteRenderer>();
        if (r == null) return;
        if (r.material == null || r.material.shader == null || r.material.shader.name != "2DxFX/Standard/Smoke")
            r.material = new Material(Shader.Find("2DxFX/Standard/Smoke"));
        r.material.SetFloat("_Value2", _Value2);
    }
}
