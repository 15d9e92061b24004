/*
 * Lets a UI item be dragged under the pointer and dropped onto objects that carry an
 * ItemDropHandler, broadcasting begin, drag and end events through MMEventManager. While dragging,
 * each handler under the pointer whose type check passes gets an OnCollide event. On release, the
 * first handler whose item check passes receives OnDrop and the item snaps back to its start;
 * otherwise the item tweens back. The static itemBeginDragged holds the object being dragged and
 * is set to null at the end of each drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using PrileRel.Cybercity.Events;
using MoreMountains.Tools;

namespace PrileRel.Cybercity
{
	public class ItemDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public static GameObject itemBeginDragged;
		private Vector3 startPosition;

		CanvasGroup _canvasGroup;
		Camera _guiCamera;
		ItemInGame _itemObject;


		private void Start()
		{
			_canvasGroup = GetComponent<CanvasGroup>();
			// This needs a camera on an object tagged GUICamera. The item is positioned with that
			// camera, while drop targets are probed with Camera.main.
			_guiCamera = GameObject.FindWithTag("GUICamera").GetComponent<Camera>();
			_itemObject = GetComponent<ItemInGame>();
		}

		public void OnBeginDrag(PointerEventData eventData)
		{
			itemBeginDragged = gameObject;
			startPosition = transform.position;

			// Lets pointer raycasts pass through the dragged item to the targets beneath it;
			// OnEndDrag turns this back on first.
			_canvasGroup.blocksRaycasts = false;

			MMEventManager.TriggerEvent(new CCDragEvent(CCDragEventType.BeginDrag, _itemObject));
		}

		public void OnDrag(PointerEventData eventData)
		{
			Vector3 pos = Input.mousePosition;
			pos.z = startPosition.z;
			transform.position = _guiCamera.ScreenToWorldPoint(pos);

			MMEventManager.TriggerEvent(new CCDragEvent(CCDragEventType.OnDrag, _itemObject));

			// The start and end points are the same, so this returns the colliders at the single
			// world point under the pointer.
			RaycastHit2D[] hit = Physics2D.LinecastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Camera.main.ScreenToWorldPoint(Input.mousePosition));

			if (hit.Length > 0)
			{
				foreach (var item in hit)
				{
					if (item.collider != null)
					{
						ItemDropHandler _dropHandler = item.collider.gameObject.GetComponent<ItemDropHandler>();

						if (_dropHandler != null)
						{
							if (_dropHandler.CheckTypeCompatibility(_itemObject.item))
							{
								MMEventManager.TriggerEvent(new CCDropEvent(CCDropEventType.OnCollide, item.collider.gameObject, _itemObject));
							}
						}
					}
				}
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			_canvasGroup.blocksRaycasts = true;

			MMEventManager.TriggerEvent(new CCDragEvent(CCDragEventType.EndDrag, _itemObject));

			RaycastHit2D[] hit = Physics2D.LinecastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Camera.main.ScreenToWorldPoint(Input.mousePosition));

			foreach (var item in hit)
			{
				if (item.collider != null)
				{
					ItemDropHandler _dropHandler = item.collider.gameObject.GetComponent<ItemDropHandler>();

					if (_dropHandler != null)
					{
						if (_dropHandler.CheckItemCompatibility(_itemObject.item))
						{
							MMEventManager.TriggerEvent(new CCDropEvent(CCDropEventType.OnDrop, item.collider.gameObject, _itemObject));
							
							MMEventManager.TriggerEvent(new CCDragAndDropMessageEvent(CCDragAndDropMessageType.DropOk));
							
							itemBeginDragged = null;
							transform.position = startPosition;

							CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DROP_OK, false);

							return;
						}
						else
						{
							// The loop continues after a rejection, so a rejected drop also ends
							// with NoDrop and the tween back.
							MMEventManager.TriggerEvent(new CCDragAndDropMessageEvent(CCDragAndDropMessageType.DropError));

							CCSoundManager.Instance.PlaySoundFx(C.AUDIO_DROP_KO, false);
						}
					}
				}
			}


			MMEventManager.TriggerEvent(new CCDragAndDropMessageEvent(CCDragAndDropMessageType.NoDrop));

			transform.DOMove(startPosition, C.TWEEN_DROP_FAIL_DURATION);
			itemBeginDragged = null;
		}
	}
}
