/*
 * At start, bobs the object forever between its world height and that height plus a fixed offset,
 * easing in and out. Optionally, it adds a particle prefab from Resources as a child at the
 * object's center.
 */
using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity.Props
{
    public class CCPickerUpDownMover : MonoBehaviour
    {

        [SerializeField]
        protected bool _generateParticles = true;

        [SerializeField]
        protected float _movementDuration = C.TWEEN_PICKER_UP_DOWN_DURATION;

        private void Start()
        {
            float yUndularMovement = transform.position.y + C.TWEEN_PICKER_UP_DOWN_MOVE_Y;
            transform.DOMoveY(yUndularMovement, _movementDuration)
                .SetEase(Ease.InOutQuad)
                .SetLoops(-1, LoopType.Yoyo);

            if (_generateParticles)
            {
                var pickerParticles = Resources.Load<GameObject>(C.PREFAB_ITEM_PICKER_PARTICLES);
                var pickerParticlesInstance = Instantiate<GameObject>(pickerParticles);
                // As a child, the particles move with the bobbing object.
                pickerParticlesInstance.transform.SetParent(transform);
                pickerParticlesInstance.transform.localPosition = Vector3.zero;
            }
        }
    }
}
