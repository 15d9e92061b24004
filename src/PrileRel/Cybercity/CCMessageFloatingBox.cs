/*
 * A floating text box that animates when enabled. It rises 60 local units over one second and
 * fades in over half a second. It then fades out over the next half second and destroys its own
 * GameObject. ShowMessage only sets the text and full alpha.
 */
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;

namespace PrileRel.Cybercity
{
    public class CCMessageFloatingBox : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI textMessage;
        [SerializeField] public CanvasGroup canvas;

        private void OnEnable()
        {
            canvas.alpha = 0;
            gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y-60,1)
                .From().SetEase(Ease.InQuad);
            canvas.DOFade(1, 0.5f).SetEase(Ease.InQuad);
            // The 0.5 s delay starts the fade-out as the fade-in ends, so the box lives about one
            // second in total.
            canvas.DOFade(0, 0.5f).SetEase(Ease.InQuad).SetDelay(0.5f).OnComplete(() => Destroy(gameObject));
        }

        public void ShowMessage(string messageToShow)
        {
            canvas.alpha = 0;
            textMessage.text = messageToShow;
            canvas.alpha = 1;
        }

    }
}
