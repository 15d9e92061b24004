using UnityEngine;

/// <summary>Turns its object's local Euler angles to "to"; Play(target) turns it to a new target.</summary>
public class TweenRotation : TweenComponent
{
    public Vector3 to;

    private Vector3 startAngles;

    public void Play(Vector3 target)
    {
        to = target;
        Play();
    }

    protected override void Capture()
    {
        startAngles = transform.localEulerAngles;
        // turn the short way round when the target is written as an angle above 360 or below 0
        startAngles.z = to.z + Mathf.DeltaAngle(to.z, startAngles.z);
    }

    protected override void Apply(float t)
    {
        transform.localEulerAngles = Vector3.LerpUnclamped(startAngles, to, t);
    }
}
