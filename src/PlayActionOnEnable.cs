/*
 * Forwards this component's enable and disable callbacks to UnityEvents wired in the Inspector, so
 * other objects react whenever this GameObject is switched on or off.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayActionOnEnable : MonoBehaviour
{
    public UnityEvent onEnableEvent = new UnityEvent();
    public UnityEvent onDisableEvent = new UnityEvent();

    private void OnEnable()
    {
        onEnableEvent.Invoke();
    }

    private void OnDisable()
    {
        onDisableEvent.Invoke();
    }
}
