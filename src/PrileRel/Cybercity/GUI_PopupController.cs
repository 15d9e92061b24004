using UnityEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// Base of the GUI popups.
    /// </summary>
    public class GUI_PopupController : MonoBehaviour
    {
    }
}
