/*
 * An inventory item with a Selectable flag, data keyed by an id chosen in the inspector, and an
 * empty Select hook.
 */
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

namespace PrileRel.Cybercity
{
	public class CCInventoryItem : InventoryItem
	{
		[Header("Additional Methods")]
		[Information("Metodi aggiuntivi per estendere il comportamento di un item.",InformationAttribute.InformationType.Info,false)]
		public bool Selectable;
		/// <summary>
		/// Looked up again on every read using _itemId, so it follows any change to the id.
		/// </summary>
		protected GameDataEditor.GDEItemsData Data => CCLevelToolbox.Instance.GetItemData(_itemId);

		[Tooltip("This id will be used to retrieve item data.")]
		[ValueDropdown("GetIdList")]
		[SerializeField] protected string _itemId;
		


		/// <summary>
		/// CCInventory.SelectItem calls this after checking Selectable. It does nothing unless a
		/// subclass overrides it.
		/// </summary>
		public virtual void Select() {}
	}
}
