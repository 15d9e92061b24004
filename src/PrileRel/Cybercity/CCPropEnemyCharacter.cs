/*
 * Fades a prop enemy in on Start. The child SpriteRenderer is set to white at zero alpha,
 * replacing any tint, and DOTween brings it to full alpha over 0.8 s with an OutExpo ease.
 */
using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class CCPropEnemyCharacter : CCAbstractEnemyCharacter
    {
        private SpriteRenderer _renderer;

        private Color _color = new Color();

        private void Start()
        {
            this._renderer = this.transform.GetComponentInChildren<SpriteRenderer>();

            this._color = new Color(1f, 1f, 1f, 0f);
            this.StartAnimation();
        }
        
        private void StartAnimation()
        {
            DOTween.ToAlpha(()=> this._color, x=> this._color = x, 1f, 0.8f).SetEase(Ease.OutExpo).OnUpdate(() =>
            {
                this.OnColorUpdate();
            });
        }

        private void OnColorUpdate()
        {
            this._renderer.color = this._color;
        }
    }
}
