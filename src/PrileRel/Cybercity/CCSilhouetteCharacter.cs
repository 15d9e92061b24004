/*
 * Animates a background silhouette. On enable it loads a random SkeletonDataAsset with random
 * attachments. When fades are enabled, a coroutine alternates 2 s fades in and out with random
 * pauses, and the character is re-randomized each time it is fully hidden. Only alpha changes; the
 * color sent to the skeleton is always white.
 */
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(SkeletonAnimator))]
    public class CCSilhouetteCharacter : MonoBehaviour
    {
        [SerializeField]
        protected bool _enableFadeInOut = true;
        [SerializeField]
        protected float _minFadeTime = 5f;
        [SerializeField]
        protected float _maxFadeTime = 20f;

        protected SkeletonAnimator _skeletonAnimator;

        [SerializeField]
        protected SkeletonDataAsset[] _dataAssets;

        private Color _startColor = new Color();

        private Color _color = new Color();

        private void OnEnable()
        {
            this._skeletonAnimator = this.GetComponent<SkeletonAnimator>();

            if (this._skeletonAnimator == null)
            {
                return;
            }


            this.RandomizeCharacter();

            if (this._enableFadeInOut)
                this.StartCoroutine("StartFadeSequence");
        }


        /// <summary>
        /// Polls once per frame until the skeleton exists.
        /// </summary>
        private IEnumerator StartFadeSequence()
        {
            while (true)
            {
                if (this._skeletonAnimator.skeleton != null)
                {
                    break;
                }
                yield return null;
            }

            this._color = this._skeletonAnimator.skeleton.GetColor();
            this._startColor = this._skeletonAnimator.skeleton.GetColor();

            this._color = Color.clear;
            this.OnColorUpdate();

            while (this._enableFadeInOut)
            {
                DOTween.ToAlpha(() => this._color, x => this._color = x, 1f, 2f)
                    .SetEase(Ease.InOutExpo).SetTarget(this).OnUpdate(() =>
                {
                    this.OnColorUpdate();
                });

                // Each wait is drawn from _minFadeTime to _maxFadeTime (5 to 20 s by default) and
                // includes the 2 s fade. So the character stays fully shown for 3 to 18 s.
                yield return new WaitForSeconds(Random.Range(this._minFadeTime, this._maxFadeTime));

                // The character is swapped only once it is fully hidden.
                DOTween.ToAlpha(() => this._color, x => this._color = x, 0f, 2f)
                    .SetEase(Ease.InOutExpo).SetTarget(this).OnUpdate(() =>
                    {
                        this.OnColorUpdate();
                    }).OnComplete(() => this.RandomizeCharacter());

                yield return new WaitForSeconds(Random.Range(this._minFadeTime, this._maxFadeTime));
            }
        }

        /// <summary>
        /// Stops the fades; OnEnable starts them again.
        /// </summary>
        private void OnDisable()
        {
            // The string overload matches the string StartCoroutine in OnEnable. Kill(this)
            // catches the fades because each one uses SetTarget(this).
            this.StopCoroutine("StartFadeSequence");
            DOTween.Kill(this);
        }

        private void OnColorUpdate()
        {
            var color = new Color(1f, 1f, 1f, this._color.a);
            this._skeletonAnimator.skeleton.SetColor(color);
        }

        /// <summary>
        /// The int Random.Range excludes its upper bound, so indexes run from 0 to Length - 1.
        /// Initialize(true) rebuilds the skeleton from the new asset before its slots are filled.
        /// </summary>
        private void RandomizeCharacter()
        {
            var index = Random.Range(0, this._dataAssets.Length);

            this._skeletonAnimator.skeletonDataAsset = this._dataAssets[index];
            this._skeletonAnimator.Initialize(true);

            var slots = this._skeletonAnimator.skeletonDataAsset.GetSkeletonData(true).Slots;
            var defaultSkin = this._skeletonAnimator.skeletonDataAsset.GetSkeletonData(true).DefaultSkin;

            foreach (var slot in slots)
            {
                var attachmentList = new System.Collections.Generic.List<Spine.Attachment>();
                defaultSkin.FindAttachmentsForSlot(slot.index, attachmentList);
                // Each slot gets one attachment, picked at random from those the default skin
                // holds for it.
                this._skeletonAnimator.skeleton.SetAttachment(slot.Name, attachmentList[Random.Range(0, attachmentList.Count)].Name);
            }

            // Leaves the new character transparent until the next fade-in.
            this._color = Color.clear;
            this.OnColorUpdate();
        }
    }
}
