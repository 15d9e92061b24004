/*
 * One cell of a column. Each time the column reaches it, the cell shows a random regular or
 * infected digit sprite and fades to transparent over two seconds. Sometimes it swaps to a regular
 * sprite partway through the fade, and a cleansing click shortens the fade and may flash the cell.
 */
using DG.Tweening;
using UnityEngine;

namespace PrileRel.Cybercity.Minigame.DeviceImmunisation
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class CCDeviceImmunisationDigit : MonoBehaviour
    {
        #region Serialized Fields

        [Header("Main Settings")]
        [SerializeField]
		protected Color _regularColor;

		[SerializeField]
		protected Color _infectedColor;

        [SerializeField]
		protected Sprite[] _sprites;

		[SerializeField]
		protected Sprite[] _infectedSprites;
        
        [SerializeField]
		TweenAlpha tweenAlpha;

        #endregion Serialized Fields

        #region non-Serialized Fields

        protected SpriteRenderer _renderer;
		protected Color _fadeColor = new Color(0f, 0f, 0f, 0f);
        
		
        #endregion Non-Serialized Fields

        #region non-Serialized Methods
        public void Start()
		{
			// Clearing the sprite at start keeps cells blank until a row reaches them.
			_renderer = GetComponent<SpriteRenderer>();
			Init();
		}

		public void Init()
		{
			_renderer.sprite = null;
		}

		public void ShowDigit(bool infected = false)
		{
			if (infected)
			{
				_renderer.color = _infectedColor;
			}
			else
            {
				_renderer.color = _regularColor;
			}
			if(_renderer == null)
            {
				return;
            }
			RandomizeDigit(infected);
			_renderer.DOKill();
			_renderer.DOColor(_fadeColor, 2f);
			// A draw above 0.6 gives about a 40% chance of swapping to a regular sprite after 1 to
			// 1.5 s, so an infected digit may change its look before it fades. Invoke by name
			// calls the parameterless overload.
			if (Random.Range(0f, 1f) > 0.6f)
			{
				Invoke("RandomizeDigit", Random.Range(1f, 1.5f));
			}
		}

		public void RandomizeDigit()
		{
			RandomizeDigit(false);
		}

		public void RandomizeDigit(bool infected)
		{
			if (infected)
			{
				int idx = Random.Range(0, _infectedSprites.Length);
				_renderer.sprite = _infectedSprites[idx];
			}
			else
            {
				_renderer.sprite = _sprites[Random.Range(0, _sprites.Length)];
			}
		}

		public void RemoveInfection()
        {
			_renderer.DOKill();
			// Only cells that are still visible get the quick fade, and only those at 0.3 alpha or
			// more also flash. A cell at 0.5 does both; a cell at 0.1 only fades.
			if (_renderer.color.a > 0f)
			{
				_renderer.DOColor(_fadeColor, 0.3f);
			}
			if (_renderer.color.a >= 0.3f)
			{
				tweenAlpha.Play();
			}
		}
		#endregion Non-Serialized Methods
	}
}
