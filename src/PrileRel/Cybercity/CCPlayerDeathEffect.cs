/*
 * Blinks the player's skeleton out after death and back in, then removes itself. After 3 s the
 * alpha flashes down to 0; 5 s after start, a second blink brings it to 1 and the effect's
 * GameObject is destroyed.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCPlayerDeathEffect : MonoBehaviour
    {

        private SkeletonAnimator _animator;

        private Color _startColor;
        private Color _color;

        private void Start()
        {
            this._animator = this.transform.parent.GetComponentInChildren<SkeletonAnimator>();

            // Without a skeleton, no blink or destroy is ever scheduled.
            if (this._animator == null)
            {
                return;
            }

            this._color = this._animator.skeleton.GetColor();
            this._startColor = this._animator.skeleton.GetColor();

            this.StartAnimation();
        }

        private void StartAnimation()
        {
            // Five 0.06 s yoyo loops end at alpha 0, about 3.3 s after Start.
            DOTween.ToAlpha(
                    () => this._color,
                    x => this._color = x, 0f, 0.06f)
                .SetDelay(3f)
                .SetEase(Ease.InOutExpo)
                .SetLoops(5, LoopType.Yoyo)
                .OnUpdate(this.OnColorUpdate);

            Invoke("ShowPlayer", 5f);
        }


        private void ShowPlayer()
        {

            // Starting from alpha 0, five yoyo loops end at 1, so the player is visible when
            // OnSpawnComplete runs.
            DOTween.ToAlpha(
                    () => this._color,
                    x => this._color = x, 1f, 0.06f)
                .SetEase(Ease.InOutExpo)
                .SetLoops(5, LoopType.Yoyo)
                .OnUpdate(this.OnColorUpdate).OnComplete(OnSpawnComplete);

        }


        private void OnSpawnComplete()
        {
            Destroy(gameObject);
        }
        

        private void OnColorUpdate()
        {
            this._animator.skeleton.SetColor(this._color);
        }

        private void OnDisable()
        {
            // Restores the color captured in Start, including when the effect is destroyed.
            if (this._animator != null)
            {
                this._animator.skeleton.SetColor(this._startColor);
            }
        }
    }
}
