/*
 * Drives the status icons of a drag-and-drop target from its ItemDropHandler: a container object
 * shown while dropping is enabled, and four exclusive icons for the normal, highlight,
 * matching-collision and mismatch states. Start sets the first look. OnEnable and OnDisable pair
 * the subscriptions to the handler's state-change and drop events. Each event then picks the icon
 * for the handler's current state.
 */
using UnityEngine;
using Sirenix.OdinInspector;

namespace PrileRel.Cybercity
{
public class CCDragAndDropActionIcon : MonoBehaviour
{
    [Header("Oggetto che contiene e gestisce il drop")]
    [SerializeField]
    [Required("L'oggetto Drop è obbligatorio", InfoMessageType.Error)]
    protected ItemDropHandler DropObject;
    [Header("Oggetto che contiene tutte le icone di status di un Drag and Drop")]
    [Space]
    public GameObject _dropZoneEnabled;

    [Header("Riferimenti alle icone di status")]
    [Space]
    [SerializeField]
    protected GameObject _dropZoneNormalIcon;
    [SerializeField]
    protected GameObject _dropZoneHighlightIcon;
    [SerializeField]
    protected GameObject _dropZoneCollisionOKIcon;
    [SerializeField]
    protected GameObject _dropZoneCollisionMismatchIcon;

    protected bool _isActive;

    /// <summary>
    /// With no handler the container is hidden and no icon is chosen; a handler with dropping
    /// turned off also gets a hidden container.
    /// </summary>
    private void Start()
    {
        if (DropObject == null)
        {
            SetDisabled();
            return;
        }

        if(DropObject.DropEnabled)
        {
            SetEnabled();
            SetIterationNormal();
        }
        else
        {
            SetDisabled();
        }
    }
    private void OnEnable()
    {
        if (DropObject == null)
        {
            return;
        }

        DropObject.OnDropStateChange += DropStateChange;
        DropObject.OnDrop += OnDrop;
    }

    /// <summary>
    /// Removing the same handlers that OnEnable added keeps a disabled or destroyed icon from being
    /// called by the drop handler.
    /// </summary>
    private void OnDisable()
    {
        if (DropObject == null)
        {
            return;
        }

        DropObject.OnDropStateChange -= DropStateChange;
        DropObject.OnDrop -= OnDrop;
    }

    /// <summary>
    /// Any state outside these four leaves the icons as they were.
    /// </summary>
    private void DropStateChange()
    {
        switch (DropObject.DropZoneState)
        {
            case CCDropZoneState.Normal:
                SetIterationNormal();
                break;
            case CCDropZoneState.Highlight:
                SetIterationHighlight();
                break;
            case CCDropZoneState.Collide:
                SetIterationCollisionOk();
                break;
            case CCDropZoneState.CollideMismatch:
                SetIterationCollisionMismatch();
                break;
        }
    }

    /// <summary>
    /// After a drop, a handler that still accepts drops keeps the container shown; otherwise the
    /// matching-collision icon is left showing as the final look.
    /// </summary>
    private void OnDrop()
    {
        if(DropObject.DropEnabled)
        {
            SetEnabled();
        } else
        {
            SetIterationCollisionOk();
        }
    }

    public void SetEnabled()
    {
        _isActive = true;
        _dropZoneEnabled.SetActive(_isActive);
    }

    public void SetDisabled()
    {
        _isActive = false;
        _dropZoneEnabled.SetActive(_isActive);
    }

    /// <summary>
    /// Each SetIteration method turns on exactly one of the four icons and turns off the other
    /// three, so at most one is visible.
    /// </summary>
    public void SetIterationNormal()
    {
        _dropZoneNormalIcon.SetActive(true);
        _dropZoneHighlightIcon.SetActive(false);
        _dropZoneCollisionOKIcon.SetActive(false);
        _dropZoneCollisionMismatchIcon.SetActive(false);
    }

    public void SetIterationHighlight()
    {
        _dropZoneNormalIcon.SetActive(false);
        _dropZoneHighlightIcon.SetActive(true);
        _dropZoneCollisionOKIcon.SetActive(false);
        _dropZoneCollisionMismatchIcon.SetActive(false);
    }

    public void SetIterationCollisionOk()
    {
        _dropZoneNormalIcon.SetActive(false);
        _dropZoneHighlightIcon.SetActive(false);
        _dropZoneCollisionOKIcon.SetActive(true);
        _dropZoneCollisionMismatchIcon.SetActive(false);
    }

    public void SetIterationCollisionMismatch()
    {
        _dropZoneNormalIcon.SetActive(false);
        _dropZoneHighlightIcon.SetActive(false);
        _dropZoneCollisionOKIcon.SetActive(false);
        _dropZoneCollisionMismatchIcon.SetActive(true);
    }
}
}
