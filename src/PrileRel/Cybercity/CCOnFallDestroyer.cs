/*
 * When the object hits the platforms or one-way platforms layer, it freezes by disabling its 2D
 * colliders and rigidbody simulation. It then blinks its sprite and destroys itself. The blink
 * tweens a cached color, which is copied to the renderer on each update.
 */
using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity
{

    [RequireComponent(typeof(SpriteRenderer))]
    public class CCOnFallDestroyer : MonoBehaviour
    {
        private SpriteRenderer _renderer;
        private Color _startColor;
        private Color _color;
        
        void Start()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _color = _renderer.color;
            _startColor = _renderer.color;
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {

            var platformsLayer = LayerMask.NameToLayer(C.LAYER_PLATFORMS);
            var oneWayPlatformsLayer = LayerMask.NameToLayer(C.LAYER_ONE_WAY_PLATFORMS);

            // Other layers are ignored, so the object keeps falling through them.
            if (collision.gameObject.layer != platformsLayer && collision.gameObject.layer != oneWayPlatformsLayer)
                return;

            var colliders = GetComponents<Collider2D>();
            foreach (var collider2D in colliders)
            {
                // Disabling the colliders also stops further collision calls, so the sequence
                // starts only once.
                collider2D.enabled = false;
            }
            var rigidBody = GetComponent<Rigidbody2D>();
            if (rigidBody != null)
            {
                rigidBody.simulated = false;
            }
            StartAnimation();
            
        }

        private void StartAnimation()
        {
            // After a 1.4 s delay, five yoyo loops of 0.06 s run: fade out, back, out, back, out.
            // The blink therefore ends fully transparent about 1.7 s after landing.
            DOTween.ToAlpha(() => _color, x => _color = x, 0f, 0.06f)
                    .SetDelay(1.4f)
                    .SetEase(Ease.InOutExpo)
                    .SetLoops(5, LoopType.Yoyo)
                    .OnUpdate(() => OnColorUpdate())
                    .OnComplete(() =>OnColorComplete());
        }

        private void OnColorUpdate()
        {
            _renderer.color = _color;
        }

        private void OnColorComplete()
        {
            _renderer.color = _startColor;
            Destroy(gameObject);
        }
    }

}
