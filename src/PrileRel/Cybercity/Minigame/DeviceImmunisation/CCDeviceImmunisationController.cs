/*
 * Runs a falling-digit minigame on a grid of columns. Initialization builds the columns, and a
 * coroutine repeatedly waits a random interval and then starts rows in randomly drawn columns. A
 * countdown of rows decides which rows carry an infection. The controller counts an infection when
 * it is generated, when it reaches a column's bottom uncleansed, and when the player clicks it
 * away. Once the per-game quota has been generated, the game ends five seconds later and succeeds
 * if enough infections were cleansed. Pause is a toggle shared by startup, the UI button and
 * Restart, so each call flips whatever state the previous one left.
 */
using MoreMountains.Tools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrileRel.Cybercity;

namespace PrileRel.Cybercity.Minigame.DeviceImmunisation
{
	public class CCDeviceImmunisationController : CCAbstractMinigameController
	{
		#region Serialized Fields

		[SerializeField]
		[Header("Main Settings")]
		CCDeviceImmunisationUIController uiController;

		[SerializeField]
		int _numCols = 30;

		[SerializeField]
		int _numRows = 20;

		[SerializeField]
		GameObject _screenContainer;

		[SerializeField]
		CCDeviceImmunisationDigitColumn _digitColumnPrefab;

		[SerializeField]
		[Header("Victory Conditions")]
		[Space]
		int _infectionsPerGame = 10;

		[SerializeField]
		int _requestedCleansings = 5;

		[SerializeField]
		[Header("Generation Settings")]
		[Space]
		int _generationsPerLoop = 2;

		[SerializeField]
		float _minColumnGenerationTime = 0.2f;

		[SerializeField]
		float _maxColumnGenerationTime = 0.4f;

		[SerializeField]
		[Header("Infection Settings")]
		[Space]
		int _nextInfectionMinCountdown = 6;

		[SerializeField]
		int _nextInfectionMaxCountdown = 12;

		[SerializeField]
		[Space]
		int _scorePerCleansing = 10;

		#endregion Serialized Fields

		#region Public Properties
		public int InfectionsPerGame { get { return _infectionsPerGame; } }
		public int RequestedCleansings { get { return _requestedCleansings; } }
		public int Score { get { return CleansedInfections * _scorePerCleansing; } }
		public int GeneratedInfections { get; private set; }
		public int ActivatedInfections { get; private set; }
		public int CleansedInfections { get; private set; }
		public bool IsPlaying { get; private set; }
		#endregion Public Properties

		#region Non-Serialized Fields

		int _nextInfectionCountdown;

		System.Collections.Generic.List<CCDeviceImmunisationDigitColumn> _columnList;
		System.Collections.Generic.List<CCDeviceImmunisationDigitColumn> _selectionColumnList;

		bool onPause;

		AudioSource fallingLoop;

		CCDeviceImmunisationUIController UIController
		{
			get
			{
				if (uiController == null)
				{
					uiController = FindObjectOfType<CCDeviceImmunisationUIController>();
				}
				return uiController;
			}
		}

		#endregion Non-Serialized Fields

		#region non-Serialized Methods
		/// <summary>
		/// Show builds the grid and toggles the game into pause. The generation loop starts a
		/// second later but idles while onPause is set, until Pause is called again.
		/// </summary>
		protected override void Start()
		{
            base.Start();
			Show();
			this.Invoke(nameof(Play), 1f);
		}

		protected override void Initialization()
		{
			base.Initialization();
			ActivatedInfections = 0;
			CleansedInfections = 0;
			GeneratedInfections = 0;
			// Restart calls this again, so earlier columns are destroyed and both lists are
			// rebuilt before new columns are made. Each column is placed one unit to the right of
			// the last.
			_screenContainer.transform.DestroyAllChildren();
			_selectionColumnList = new System.Collections.Generic.List<CCDeviceImmunisationDigitColumn>();
			_columnList = new System.Collections.Generic.List<CCDeviceImmunisationDigitColumn>();
			CCDeviceImmunisationDigitColumn column;
			for (int i = 0; i < _numCols; i++)
			{
				column = Instantiate(_digitColumnPrefab);
				column.Initialization(_numRows, i);
				column.transform.SetParent(_screenContainer.transform);
				column.transform.localPosition = new Vector3(i, 0f, 0f);
				column.name = "Column " + i;
				column.onInfection += OnInfection;
				column.onInfectionRemoved += OnInfectionRemoved;
				_columnList.Add(column);
			}
			GenerateRow();
		}

		/// <summary>
		/// Raised by a column when an uncleansed infected row reaches its last cell.
		/// </summary>
		private void OnInfection()
		{
			ActivatedInfections++;
		}

		private void OnInfectionRemoved()
		{
			CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME1_TAP);
			CleansedInfections++;
		}

		public void StartLoop()
		{
			IsPlaying = true;
			// Random.Range with integers excludes the maximum, so with the defaults 6 and 12 the
			// next infection comes after 6 to 11 rows.
			_nextInfectionCountdown = Random.Range(_nextInfectionMinCountdown, _nextInfectionMaxCountdown);
			StartCoroutine("UpdateLoop");
		}

		/// <summary>
		/// Each pass waits 0.2 to 0.4 s by default and then starts two rows; while paused it yields
		/// each frame instead. The loop never exits on its own, and Restart does not start a second
		/// one.
		/// </summary>
		IEnumerator UpdateLoop()
		{
			while (true)
			{
				if (!onPause)
				{
					float wait = Random.Range(_minColumnGenerationTime, _maxColumnGenerationTime);
					yield return new WaitForSeconds(wait);
					for (int i = 0; i < _generationsPerLoop; i++)
					{
						GenerateRow();
					}
				}
				else
				{
					yield return new WaitForSeconds(0f);
				}
			}
		}

		/// <summary>
		/// Flips onPause rather than setting it, so callers depend on the current state. Resuming
		/// also starts the falling sound loop if it is not already playing.
		/// </summary>
		public void Pause()
		{
			onPause = !onPause;
			if (onPause)
			{
				PauseAllColumns(true);
				MinigamePause();
				if(fallingLoop != null && fallingLoop.isPlaying)
				{
					CCSoundManager.Instance.StopLoopingSound(fallingLoop);
				}

			}
			else
			{
				PauseAllColumns(false);
				MinigameResume();
				if(fallingLoop == null || !fallingLoop.isPlaying)
				{
					fallingLoop = CCSoundManager.Instance.PlayLoopSoundFx(C.AUDIO_MINIGAME1_FALLING);
				}
            }
		}

		/// <summary>
		/// A column's Pause flag also makes it ignore clicks.
		/// </summary>
		void PauseAllColumns(bool pause)
		{
			foreach (var item in _columnList)
			{
				item.Pause = pause;
			}
		}

		/// <summary>
		/// Columns are drawn without replacement, and the pool is refilled only when empty, so
		/// every column falls before any repeats. A picked column that is still infected stays in
		/// the pool, and no row is generated on that call; an infection counted for it is put back
		/// and comes with the next row.
		/// </summary>
		public void GenerateRow()
		{
			_nextInfectionCountdown--;
			bool generateInfection = false;
			if (_nextInfectionCountdown <= 0 && GeneratedInfections < _infectionsPerGame)
			{
				_nextInfectionCountdown = Random.Range(_nextInfectionMinCountdown, _nextInfectionMaxCountdown);
				GeneratedInfections++;
				generateInfection = true;
			}
			if (_selectionColumnList.Count == 0)
			{
				_selectionColumnList = new System.Collections.Generic.List<CCDeviceImmunisationDigitColumn>(
					_columnList.ToArray());
			}

			int idx = Random.Range(0, _selectionColumnList.Count);
			CCDeviceImmunisationDigitColumn column = _selectionColumnList[idx];
			if (column.Infected)
            {
				if (generateInfection)
				{
					GeneratedInfections--;
					_nextInfectionCountdown = 0;
				}
				return;
            }
			_selectionColumnList.RemoveAt(idx);
			
			column.GenerateRow(generateInfection);
			// IsPlaying makes sure GameEnd is scheduled only once. The five-second delay covers
			// the last row's fall: 20 rows at 0.1 to 0.13 s per cell take 2 to 2.6 s.
			if(GeneratedInfections >= _infectionsPerGame && IsPlaying)
			{
				IsPlaying = false;
				this.Invoke(nameof(GameEnd), 5f);
			}
		}

		void Show()
		{			
			Initialization();
			Pause();
		}

		void Play()
		{
			StartLoop();
		}

		void GameEnd()
		{
            PauseAllColumns(true);
			// Leaving onPause set lets the Pause call in Restart flip the game back into play.
			onPause = true;
			if (fallingLoop != null && fallingLoop.isPlaying)
			{
				CCSoundManager.Instance.StopLoopingSound(fallingLoop);
			}
			UIController.ShowEndPanel(CleansedInfections >= _requestedCleansings);
        }

		public void SendGameEndEvents()
        {
            if (fallingLoop != null && fallingLoop.isPlaying)
            {
                CCSoundManager.Instance.StopLoopingSound(fallingLoop);
            }
            if (CleansedInfections >= _requestedCleansings)
			{
				MinigameSucceeds(Score);
			}
			else
			{
				MinigameFails();
			}
        }

		public void Restart()
        {
			// Cancels a pending end, so a retry during the five-second wait is not ended by the
			// previous game.
			CancelInvoke(nameof(GameEnd));
			Initialization();
			UIController.ShowPausePanel(false);
			// After GameEnd, onPause is true, so this call resumes the game. IsPlaying is set
			// again so that reaching the quota can schedule a new end.
			Pause();
			IsPlaying = true;
        }

#endregion Non-Serialized Methods
    }
}
