/*
 * A column of digit cells, stacked downward from the top, that reveals one cell at a time when a
 * row is generated. An infected row reports through onInfection if it reaches the bottom, and
 * through onInfectionRemoved if the player clicks the column first. Infected stays true from
 * GenerateRow until one of these happens, and the controller uses that flag to skip the column.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PrileRel.Cybercity.Minigame.DeviceImmunisation
{
	public class CCDeviceImmunisationDigitColumn : MonoBehaviour
	{
		#region Serialized Fields

		[SerializeField]
		[Header("Main Settings")]
		CCDeviceImmunisationDigit _digitPrefab;

		[SerializeField]
		float _minFallSpeed = 0.1f;

		[SerializeField]
		float _maxFallSpeed = 0.13f;

		#endregion Serialized Fields

		#region non-Serialized Fields

		System.Collections.Generic.List<CCDeviceImmunisationDigit> _digitList;
		public bool Infected { get; private set; }

		private int _columnIndex;
		private int rowCount;
		private float _fallSpeed;

		public bool Pause;

		public OnInfection onInfection;
		public OnInfectionRemoved onInfectionRemoved;

		public delegate void OnInfection();
		public delegate void OnInfectionRemoved();
		#endregion Non-Serialized Fields

		#region non-Serialized Methods

		public void Initialization(int numRows, int columnIndex)
		{
			rowCount = 0;
			_columnIndex = columnIndex;
			
			_digitList = new System.Collections.Generic.List<CCDeviceImmunisationDigit>();

			CCDeviceImmunisationDigit digit;
			for (int i = 0; i < numRows; i++)
			{
				digit = Instantiate(_digitPrefab);
				digit.transform.SetParent(transform);
                digit.name = $"Digit ({_columnIndex},{i})";
				// Cells sit one unit apart going down, so index 0 is the top.
				digit.transform.localPosition = new Vector3(0f, -i, 0f);
				_digitList.Add(digit);
			}
		}

		void OnMouseDown()
		{
			if(Pause)
            {
				return;
			}
			// The raycast only checks that some 2D collider is under the cursor. Removal also
			// needs the column to still be infected, so a second click on the same row scores
			// nothing.
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if (hit.collider != null && this.Infected)
			{
				if(onInfectionRemoved != null)
                {
					onInfectionRemoved();
                }
				foreach (var item in _digitList)
				{
					item.RemoveInfection();
				}
				Infected = false;
			}
		}

		public void GenerateRow(bool infected = false)
		{
			Infected = infected;
			rowCount = 0;
			// The fall speed is the delay per cell, drawn from 0.1 to 0.13 s by default.
			_fallSpeed = Random.Range(_minFallSpeed, _maxFallSpeed);
			StartCoroutine("UpdateLoop");
		}

		IEnumerator UpdateLoop()
		{			
			while (true)
			{
				if (!Pause)
				{
					yield return new WaitForSeconds(_fallSpeed);
					// The wait comes before the check, so the first cell appears only after one
					// delay.
					if (rowCount >= _digitList.Count)
					{
						break;
					}
					_digitList[rowCount].ShowDigit(this.Infected);
					rowCount++;
					if (rowCount >= _digitList.Count)
					{
						if(onInfection != null && Infected)
						{
							onInfection();
							// Clearing Infected here ensures the infection is reported only once
							// and frees the column for later selection.
							Infected = false;
						}
						break;
					}
				}
				else
				{
					yield return new WaitForSeconds(0f);
				}
			}
		}

		#endregion Non-Serialized Methods
	}
}
