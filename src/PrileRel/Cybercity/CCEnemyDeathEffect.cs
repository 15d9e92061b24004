/*
 * Blinks a dying enemy out. After 1.4 s it flashes the alpha of the Spine skeleton under the
 * parent, or of a child SpriteRenderer when there is no skeleton. It puts the starting color back
 * when disabled.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCEnemyDeathEffect : MonoBehaviour
    {

        private SkeletonAnimator _animator;
        private SpriteRenderer _renderer;

        private Color _startColor;
        private Color _color;

        private void Start()
        {
            if (this.transform.parent != null)
            {
                this._animator = this.transform.parent.GetComponentInChildren<SkeletonAnimator>();

            }

            this._renderer = this.transform.GetComponentInChildren<SpriteRenderer>();

            // A skeleton takes precedence over the sprite. With neither, the tween still runs but
            // colors nothing.
            if (this._animator != null)
            {
                this._color = this._animator.skeleton.GetColor();
                this._startColor = this._animator.skeleton.GetColor();
            }
            else if (this._renderer != null)
            {
                this._color = this._renderer.color;
                this._startColor = this._renderer.color;
            }

            this.StartAnimation();
        }
        private void StartAnimation()
        {
            // Five 0.06 s yoyo loops run start→0→start→0→start→0, so the target ends invisible
            // about 1.7 s after Start. SetTarget(this) lets OnDisable kill the tween.
            DOTween.ToAlpha(
                    () => this._color,
                    x => this._color = x, 0f, 0.06f)
                .SetDelay(1.4f)
                .SetEase(Ease.InOutExpo)
                .SetLoops(5, LoopType.Yoyo)
                .SetTarget(this)
                .OnUpdate(this.OnColorUpdate);
        }

        private void OnColorUpdate()
        {
            if (this._animator != null)
            {
                this._animator.skeleton.SetColor(this._color);
            }
            else if (this._renderer != null)
            {
                this._renderer.color = this._color;
            }
        }

        /// <summary>
        /// Stops the blink and restores the start color so a reused enemy isn't left invisible,
        /// then removes only this component.
        /// </summary>
        private void OnDisable()
        {
            // Killed first so a pending update can't overwrite the restored color.
            DOTween.Kill(this);
            if (this._animator != null)
            {
                this._animator.skeleton.SetColor(this._startColor);
            }
            else if (this._renderer != null)
            {
                this._renderer.color = this._startColor;
            }
            Destroy(this);
        }
    }
}
