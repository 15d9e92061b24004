using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The Arianna popup: while it is open the cyberbook and firmware popups leave the game's pause alone.
    /// </summary>
    public class GUI_Popup_Arianna : MonoBehaviour
    {
    }
}
