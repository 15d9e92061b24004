/*
 * Tints a drop target's sprite for its normal, highlight, collision and mismatch states, with each
 * color set in the inspector; Start applies the normal color.
 */
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PrileRel.Cybercity
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class ItemDropColorizer : MonoBehaviour
	{
		protected SpriteRenderer _renderer;

		[SerializeField] protected Color _normalColor = Color.white;
		[SerializeField] protected Color _highlightColor = Color.green;
		[SerializeField] protected Color _collisionColor = Color.red;
		[SerializeField] protected Color _collisionMismatchColor = Color.red;

		private void Start()
		{
			// The setters use this cached renderer, so calling them before Start has run finds it
			// null.
			_renderer = GetComponent<SpriteRenderer>();
			SetNormalState();
		}
		public void SetHighlightState()
		{
			_renderer.color = _highlightColor;
		}
		public void SetNormalState()
		{
			_renderer.color = _normalColor;
		}
		public void SetCollisionState()
		{
			_renderer.color = _collisionColor;
		}
		public void SetCollisionMismatchState()
		{
			_renderer.color = _collisionMismatchColor;
		}
	}
}
