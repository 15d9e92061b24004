/*
 * Leaves a trail of fading ghost copies behind a flying icon clone. Init stores the sprite and the
 * move time and schedules AnimationTrail, which reschedules itself every animationStep until that
 * time is used up. Finish cancels any pending step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrileRel.Cybercity
{
    public class CCCollectibleObjectAnimationTrail : MonoBehaviour
    {
        [SerializeField] protected GameObject trailObject;
        protected float _timer;
        protected Sprite _sprite;
        protected GameObject _gameObject;
        private Vector3 _startPosition;
        /// <summary>
        /// Seconds between ghosts; with a 0.5s move time this gives about 25 ghosts.
        /// </summary>
        [SerializeField] protected float animationStep = 0.02f;
        [SerializeField] protected float animationGhostFade = 0.2f;

        public void Init(GameObject itemObject, Sprite collectibleSprite, float moveTime)
        {
            _timer = moveTime;
            _sprite = collectibleSprite;
            _gameObject = itemObject;
            _startPosition = _gameObject.transform.position;
            // The method is invoked by its string name, so renaming AnimationTrail would stop the
            // trail without an error.
            Invoke("AnimationTrail", animationStep);
        }

        public void Finish()
        {
            CancelInvoke("AnimationTrail");
        }


        private void AnimationTrail()
        {
            if (_timer > 0)
            {
                
                _timer -= animationStep;
                // Each ghost is a sibling of the clone, copies its current position and scale, and
                // destroys itself after fading.
                GameObject go = Instantiate(trailObject, transform.parent.transform);
                go.transform.position = transform.position;
                go.transform.localScale = transform.localScale;
                go.SetActive(true);
                Image img = go.GetComponent<Image>();
                img.sprite = _sprite;
                img.SetNativeSize();
                img.DOFade(0f,animationGhostFade).OnComplete(()=>{Destroy(go);});
                
                Invoke("AnimationTrail", animationStep);
            }
            else
            {
                CancelInvoke("AnimationTrail");
            }
        }
    }
}
