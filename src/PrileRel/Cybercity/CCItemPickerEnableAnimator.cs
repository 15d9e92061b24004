/*
 * Animates a smoke shader effect whenever the object is enabled. Its second value drops from 1 to
 * 0 in steps of 0.02 per rendered frame. Each time the object is re-enabled, the animation
 * restarts from 1.
 */
#region Using

using UnityEngine;

#endregion

namespace PrileRel.Cybercity
{
    public class CCItemPickerEnableAnimator : MonoBehaviour
    {
        private _2dxFX_Smoke _smoke;

        private float _step = 0.02f;
        private float _val = 1;

        private void OnEnable()
        {
            // The component is fetched again on every enable. If none is present, Update returns
            // early and nothing animates.
            _smoke = GetComponent<_2dxFX_Smoke>();
            if (_smoke == null)
            {
                return;
            }

            _val = 1;
            _smoke._Value2 = _val;
        }

        /// <summary>
        /// Each frame subtracts 0.02, so the value reaches 0 after about 50 frames; the clamp keeps
        /// rounding error from leaving it slightly negative.
        /// </summary>
        private void Update()
        {
            if (_smoke == null)
            {
                return;
            }

            if (_val <= 0)
            {
                return;
            }

            _val -= _step;

            if (_val < 0)
            {
                _val = 0;
            }

            _smoke._Value2 = _val;
        }
    }
}
