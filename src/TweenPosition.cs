/*
 * Slides the local position straight from where Begin found it to endPostion as the base tween
 * drives t from 0 to 1.
 */
using UnityEngine;

/// <summary>Moves its object's local position to endPostion.</summary>
public class TweenPosition : TweenComponent
{
    public Vector3 endPostion;

    private Vector3 startPosition;

    protected override void Capture()
    {
        startPosition = transform.localPosition;
    }

    protected override void Apply(float t)
    {
        transform.localPosition = Vector3.Lerp(startPosition, endPostion, t);
    }
}
