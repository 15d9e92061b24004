/*
 * Shows either the selected or the unselected graphic to match the attached Toggle's isOn at call
 * time and plays the select sound, so Toggle must run after the state changes.
 */
using PrileRel.Cybercity;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class CCSocialEngineeringToggle : MonoBehaviour
{
    private Toggle toggle;

    [SerializeField]
    private GameObject unselected;

    [SerializeField]
    private GameObject selected;

    private Toggle mToggle
    {
        get
        {
            if (toggle == null)
            {
                toggle = GetComponent<Toggle>();
            }

            return toggle;
        }
    }

    public void Toggle()
    {
        PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT);
        unselected.SetActive(!mToggle.isOn);
        selected.SetActive(mToggle.isOn);
    }
}
