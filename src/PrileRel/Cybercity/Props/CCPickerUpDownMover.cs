using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity.Props
{
    public class CCPickerUpDownMover : MonoBehaviour
    {

        [SerializeField]
        protected bool _generateParticles = true;

        [SerializeField]
        protected float _movementDuration = 1f;

        private void Start()
        {
            // Bobs 0.4 units above the starting world y, forever.
            float yUndularMovement = transform.position.y + 0.4f;
            transform.DOMoveY(yUndularMovement, _movementDuration)
                .SetEase(Ease.InOutQuad)
                .SetLoops(-1, LoopType.Yoyo);

            if (_generateParticles)
            {
                // The prefab must be at Resources/Items/CCItemPickerParticles, otherwise
                // Instantiate gets null.
                var pickerParticles = Resources.Load<GameObject>("Items/CCItemPickerParticles");
                var pickerParticlesInstance = Instantiate<GameObject>(pickerParticles);
                pickerParticlesInstance.transform.SetParent(transform);
                pickerParticlesInstance.transform.localPosition = Vector3.zero;
            }
        }
    }
}
