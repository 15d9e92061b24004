/*
 * Marks a route toggle as right or wrong by swapping the sprite on the Image of its Toggle's
 * target graphic. The Toggle and the Image are looked up on first use and cached. Toggle flips the
 * Toggle's on state.
 */
using UnityEngine;
using PrileRel.Cybercity;

[RequireComponent(typeof(UnityEngine.UI.Toggle))]
public class CCIPTrackerToggle : MonoBehaviour
{
    private UnityEngine.UI.Toggle toggle;
    private UnityEngine.UI.Toggle mToggle
    {
        get
        {
            if(toggle == null)
            {
                toggle = GetComponent<UnityEngine.UI.Toggle>();
            }
            return toggle;
        }
    }
    private UnityEngine.UI.Image image;
    private UnityEngine.UI.Image mImage
    {
        get
        {
            if(image == null)
            {
                image = mToggle.targetGraphic.GetComponent<UnityEngine.UI.Image>();
            }
            return image;
        }
    }
    [SerializeField]
    private Sprite defaultSprite;
    [SerializeField]
    private Sprite wrongRouteSprite;

    public void Toggle()
    {
        mToggle.isOn = !mToggle.isOn;
    }

    public void SetSprite(bool wrongRoute)
    {
        mImage.sprite = wrongRoute ? wrongRouteSprite : defaultSprite;
    }
}
