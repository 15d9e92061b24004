using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the small tween components (TweenAlpha, TweenPosition, TweenRotation): the tween plays while the component
/// is enabled, from the value captured when it starts to its target, then disables itself and raises onFinished.
/// </summary>
public abstract class TweenComponent : MonoBehaviour
{
    public float duration = 0.5f;
    public float delay;
    public UnityEvent onFinished = new UnityEvent();

    private float elapsed;

    public void Play()
    {
        if (enabled) Begin();
        else enabled = true;
    }

    protected virtual void OnEnable()
    {
        Begin();
    }

    private void Begin()
    {
        elapsed = -delay;
        Capture();
    }

    private void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < 0) return;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        Apply(t);
        if (t >= 1f)
        {
            enabled = false;
            onFinished.Invoke();
        }
    }

    protected abstract void Capture();
    protected abstract void Apply(float t);
}
