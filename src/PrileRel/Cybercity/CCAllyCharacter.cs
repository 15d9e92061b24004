/*
 * Links an ally character to its data record. Start defers Initialization by one second, and
 * Initialization then fetches the data for _allyId from the level toolbox. Until that happens,
 * Data is null, so readers in the first second must handle null.
 */
using PrileRel.Cybercity.Events;
using GameDataEditor;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity
{
    [RequireComponent(typeof(Character))]
    [AddComponentMenu("Cybercity/Character/CCAllyCharacter")]
    public class CCAllyCharacter : MonoBehaviour
    {
        [ValueDropdown("GetIdList")]
        [SerializeField] protected string _allyId;

        public string Id => this._allyId;

        public GDEAlliesData Data { get; private set; }

        protected virtual void Start()
        {
            // Invoke finds the method by its string name, so renaming Initialization would
            // silently stop the data from loading.
            this.Invoke("Initialization", 1f);
        }

        protected virtual void Initialization()
        {
            this.Data = CCLevelToolbox.Instance.GetAllyData(this._allyId);
        }
    }
}
