/*
 * Pops three hologram objects in and out by scaling them with DOTween. Awake records each object's
 * starting x scale and collapses all three to zero. ShowHolo grows each object uniformly back to
 * that x value, and HideHolo shrinks it to zero.
 */
using UnityEngine;
using DG.Tweening;

namespace PrileRel.Cybercity.Props
{
    public class CCEJHoloTerminalController : MonoBehaviour
    {
        [SerializeField]
        protected GameObject _holo1;

        [SerializeField]
        protected GameObject _holo2;

        [SerializeField]
        protected GameObject _holoEJ;

        protected float _holo1Scale;
        protected float _holo2Scale;
        protected float _holoEJScale;


        private void Awake()
        {
            _holo1Scale = _holo1.transform.localScale.x;
            _holo2Scale = _holo2.transform.localScale.x;
            _holoEJScale = _holoEJ.transform.localScale.x;

            _holo1.transform.localScale = Vector3.zero;
            _holo2.transform.localScale = Vector3.zero;
            _holoEJ.transform.localScale = Vector3.zero;
        }

        public void ShowHolo()
        {
            var prevEase = DOTween.defaultEaseType;
            // DOTween applies the default ease when a tween is created. Swapping it only around
            // these calls gives them OutBack without changing the ease of later tweens.
            DOTween.defaultEaseType = Ease.OutBack;

            _holo1.transform.DOScale(_holo1Scale, 0.35f);
            _holo2.transform.DOScale(_holo2Scale, 0.25f);
            _holoEJ.transform.DOScale(_holoEJScale, 0.4f);

            DOTween.defaultEaseType = prevEase;
        }

        public void HideHolo()
        {
            var prevEase = DOTween.defaultEaseType;
            DOTween.defaultEaseType = Ease.InBack;

            _holo1.transform.DOScale(0f, 0.35f);
            _holo2.transform.DOScale(0f, 0.4f);
            _holoEJ.transform.DOScale(0f, 0.2f);

            DOTween.defaultEaseType = prevEase;
        }
    }
}
