// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade, DOColor, DOKill...) and the DOTweenAnimation component.
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove, DOMoveY, DOLocalMove, DOLocalMoveY and DOAnchorPosY also take an
        /// optional snapping flag that rounds values to whole numbers; these stub versions have
        /// none.
        /// </summary>
        public static TweenerCore<Vector3> DOMove(this Transform t, Vector3 endValue, float duration)
            => DOTween.To(() => t.position, v => t.position = v, endValue, duration).SetTarget(t);
        public static TweenerCore<float> DOMoveY(this Transform t, float endValue, float duration)
            => DOTween.To(() => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, endValue, duration).SetTarget(t);
        public static TweenerCore<Vector3> DOLocalMove(this Transform t, Vector3 endValue, float duration)
            => DOTween.To(() => t.localPosition, v => t.localPosition = v, endValue, duration).SetTarget(t);
        public static TweenerCore<float> DOLocalMoveY(this Transform t, float endValue, float duration)
            => DOTween.To(() => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, endValue, duration).SetTarget(t);
        public static TweenerCore<Vector3> DOScale(this Transform t, Vector3 endValue, float duration)
            => DOTween.To(() => t.localScale, v => t.localScale = v, endValue, duration).SetTarget(t);
        public static TweenerCore<Vector3> DOScale(this Transform t, float endValue, float duration)
            => t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<float> DOAnchorPosY(this RectTransform t, float endValue, float duration)
            => DOTween.To(() => t.anchoredPosition.y, y => { var p = t.anchoredPosition; p.y = y; t.anchoredPosition = p; }, endValue, duration).SetTarget(t);

        public static TweenerCore<Color> DOColor(this SpriteRenderer r, Color endValue, float duration)
            => DOTween.To(() => r.color, c => r.color = c, endValue, duration).SetTarget(r);
        public static TweenerCore<float> DOFade(this SpriteRenderer r, float endValue, float duration)
            => DOTween.ToAlpha(() => r.color, c => r.color = c, endValue, duration).SetTarget(r);
        public static TweenerCore<Color> DOColor(this Graphic g, Color endValue, float duration)   // Image, TextMeshPro...
            => DOTween.To(() => g.color, c => g.color = c, endValue, duration).SetTarget(g);
        public static TweenerCore<float> DOFade(this Graphic g, float endValue, float duration)
            => DOTween.ToAlpha(() => g.color, c => g.color = c, endValue, duration).SetTarget(g);
        public static TweenerCore<float> DOFade(this CanvasGroup g, float endValue, float duration)
            => DOTween.To(() => g.alpha, a => g.alpha = a, endValue, duration).SetTarget(g);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }

    /// <summary>
    /// This stub offers only these five animation types, whereas DOTween Pro's DOTweenAnimation
    /// also offers rotations, punches, shakes, text and more.
    /// </summary>
    public enum DOTweenAnimationType { None, Move, LocalMove, Scale, Color, Fade }

    // Builds its tween from the serialized settings on the Component found on its GameObject; plays while enabled,
    // pauses when disabled, is killed with the object.
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float duration = 1f, delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType;
        public string id = "";
        public bool isFrom, autoPlay = true;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = new Color(1, 1, 1, 1);
        Tween tween;

        void OnEnable()
        {
            if (tween != null && tween.IsActive()) { tween.Play(); return; }
            tween = Create();
            if (tween == null) return;
            tween.SetEase(easeType).SetLoops(loops, loopType).SetDelay(delay);
            if (!string.IsNullOrEmpty(id)) tween.SetId(id);
            if (isFrom && tween is Tweener tw) tw.From();
            if (!autoPlay) tween.Pause();
        }
        void OnDisable() { if (tween != null) tween.Pause(); }
        void OnDestroy() { if (tween != null) tween.Kill(); }

        Tween Create()
        {
            switch (animationType)
            {
                case DOTweenAnimationType.Move: return transform.DOMove(endValueV3, duration);
                case DOTweenAnimationType.LocalMove: return transform.DOLocalMove(endValueV3, duration);
                case DOTweenAnimationType.Scale: return transform.DOScale(endValueV3, duration);
                case DOTweenAnimationType.Color:
                    if (GetComponent<SpriteRenderer>() is SpriteRenderer sc && sc) return sc.DOColor(endValueColor, duration);
                    if (GetComponent<Graphic>() is Graphic gc && gc) return gc.DOColor(endValueColor, duration);
                    return null;
                case DOTweenAnimationType.Fade:
                    if (GetComponent<CanvasGroup>() is CanvasGroup g && g) return g.DOFade(endValueFloat, duration);
                    if (GetComponent<SpriteRenderer>() is SpriteRenderer sf && sf) return sf.DOFade(endValueFloat, duration);
                    if (GetComponent<Graphic>() is Graphic gf && gf) return gf.DOFade(endValueFloat, duration);
                    return null;
                default: return null;
            }
        }
    }
}
