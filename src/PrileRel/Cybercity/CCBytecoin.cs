/*
 * Implements a pickable coin worth 10, 50 or 100 bytecoins. At Start it shows the sprite that
 * matches its value. When picked, it raises a generic pickup event and then an Add event carrying
 * its value, which listeners such as wallets or strongboxes use.
 */
#region Using

using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using PrileRel.Cybercity.Events;

#endregion

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Collider2D))]
    [AddComponentMenu("Cybercity/Items/Bytecoin")]
    public class CCBytecoin : PickableItem
    {
        [SerializeField]
        protected SpriteRenderer _renderer;

        [SerializeField]
        protected Sprite _sprite0;
        [SerializeField]
        protected Sprite _sprite1;
        [SerializeField]
        protected Sprite _sprite2;

        /// <summary>
        /// The Odin ValueDropdown limits Inspector choices to the entries of _bytecoinValues.
        /// </summary>
        [SerializeField]
        [ValueDropdown("_bytecoinValues")]
        protected int _bytecoinsToAdd = 10;

        /// <summary>
        /// The order of this list matters: Start maps index 0 to _sprite0 and index 1 to _sprite1.
        /// </summary>
        private static List<int> _bytecoinValues = new List<int> { 10, 50, 100 };

        /// <summary>
        /// A value of 10 gets _sprite0 and 50 gets _sprite1. Any other value, including 100 or a
        /// value set outside the dropdown, falls through to _sprite2.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            if (_bytecoinsToAdd == _bytecoinValues[0])
            {
                _renderer.sprite = _sprite0;
            }
            else if (_bytecoinsToAdd == _bytecoinValues[1])
            {
                _renderer.sprite = _sprite1;
            }
            else
            {
                _renderer.sprite = _sprite2;
            }
        }

        /// <summary>
        /// Both events are sent after the base pickup logic has run. The second event carries the
        /// coin's value as an Add amount.
        /// </summary>
        protected override void Pick()
        {
            base.Pick();

            MMEventManager.TriggerEvent(new CCPickableItemEvent(
                this, PickableType.None));

            MMEventManager.TriggerEvent(new CCBytecoinsEvent(
                CCBytecoinsEventType.Add, _bytecoinsToAdd));
        }
    }
}
