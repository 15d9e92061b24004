/*
 * Switches a connector between normal, highlight, collision and complete looks by fading three
 * sprite renderers with DOTween. Highlight and collision hide the idle renderer and show the
 * action renderer, each with its own sprite. Normal reverses that. Complete also fades in the
 * connector renderer. After that, _connected blocks every state change.
 */
using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity.Props
{
    public class CCConnector : MonoBehaviour
    {
        [SerializeField]
        protected Sprite _dropHighlight;

        [SerializeField]
        protected Sprite _dropComplete;

        [SerializeField]
        protected SpriteRenderer _idleRenderer;

        [SerializeField]
        protected SpriteRenderer _actionRenderer;

        [SerializeField]
        protected SpriteRenderer _connector;

        protected bool _connected;

        protected virtual void Awake()
        {
            // Action and connector renderers start invisible, so only the idle renderer shows at
            // first.
            _actionRenderer.color = Color.clear;
            _connector.color = Color.clear;
        }

        public void SetCompleteState()
        {
            if (_connected) return;
            _connector.DOColor(Color.white, 0.2f);
            // This must run before _connected is set, because SetCollisionState returns
            // immediately once it is true.
            SetCollisionState();
            _connected = true;
        }

        public void SetHighlightState()
        {
            if (_connected) return;

            _idleRenderer.DOColor(Color.clear, 0.3f);
            _actionRenderer.sprite = _dropHighlight;
            _actionRenderer.DOColor(Color.white, 0.2f);
        }

        public void SetCollisionState()
        {
            if (_connected) return;
            _idleRenderer.DOColor(Color.clear, 0.3f);
            _actionRenderer.sprite = _dropComplete;
            _actionRenderer.DOColor(Color.white, 0.2f);
        }

        public void SetNormalState()
        {
            if (_connected) return;

            _idleRenderer.DOColor(Color.white, 0.3f);
            _actionRenderer.DOColor(Color.clear, 0.2f);
        }
    }
}
