using UnityEngine;
using TMPro;
using MoreMountains.Tools;

namespace PrileRel.Cybercity.UI
{
    // Aggiorna il campo di testo che rappresenta le monete di zero gravity
    public class ChallengeCoinsTextValueUpdater : MonoBehaviour
    {
        private TextMeshProUGUI _challengeCoins;

        // Start is called before the first frame update
        private void Start()
        {
            // Start fills in the value once, because the event only updates the text on later
            // economy changes.
            _challengeCoins = GetComponent<TextMeshProUGUI>();
            UpdateText();
        }

        private void OnEnable()
        {
            // Subscribing here and removing in OnDisable keeps an inactive label out of economy
            // updates.
            CCSaveManagerToolbox.EconomyChanged += UpdateText;
        }

        private void OnDisable()
        {
            CCSaveManagerToolbox.EconomyChanged -= UpdateText;
        }

        private void UpdateText()
        {
            _challengeCoins.text = PersistentSingleton<CCSaveManagerToolbox>.Instance.bytecoin.ToString();
        }
    }
}
