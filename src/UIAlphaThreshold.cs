/*
 * Makes an Image ignore pointer hits on pixels whose alpha is below a set threshold.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ensures an Image is present, so GetComponent in Awake finds one.
/// </summary>
[RequireComponent(typeof(Image))]
public class UIAlphaThreshold : MonoBehaviour
{
    protected Image _image;
    public float minimumAlphaThreshold = 0.2f;

    // Use this for initialization
    void Awake()
    {
        _image = GetComponent<Image>();
        // Copied once here, so changing the field afterwards does not update the Image.
        _image.alphaHitTestMinimumThreshold = minimumAlphaThreshold;
    }
}
