/*
 * Runs a timed puzzle in which the player rotates circuit tiles until the countdown runs out or
 * `StartFill` is called, after which the tiles fill and `Update` checks them every frame. `Awake`
 * stores each rotatable tile's starting rotation and pushes the shared rotate angle and fill speed
 * into the normal, start and end tile arrays. While filling, a completed end tile ends the round
 * as a win; if no tile is filling any more, the round ends as a loss. `Retry` restores the tiles
 * and flags for another round, and `SendGameEndEvents` reports the result with a score based on
 * the time left.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using PrileRel.Cybercity;

public class CCCircuitFixerController : PrileRel.Cybercity.Minigame.CCAbstractMinigameController
{
	public enum CCCircuitFixerTileType
	{
		Straight,
		Angle,
		DoubleAngle,
		Cross,
		Wifi,
		Empty,
		Start,
		End
	}

	public enum CCCircuitFixerTracePosition
	{
		Left,
		Top,
		Right,
		Bottom,
		BottomLeft,
		LeftRight,
		TopRight,
		TopBottom,
		WifiStart,
		WifiEnd
	}

	public enum CCCircuitFixerWifiType
	{
		TypeO,
		TypeI,
		TypeX
	}

	[OdinSerialize] private Dictionary<CCCircuitFixerTileType, List<CCCircuitFixerTracePosition>> configurations = new Dictionary<CCCircuitFixerTileType, List<CCCircuitFixerTracePosition>>();
	[OdinSerialize] private Dictionary<CCCircuitFixerWifiType, Sprite> wifiTypeSprites = new Dictionary<CCCircuitFixerWifiType, Sprite>();
	[OdinSerialize] private Dictionary<CCCircuitFixerWifiType, Sprite> wifiTypeCircuitSprites = new Dictionary<CCCircuitFixerWifiType, Sprite>();
	

	[SerializeField] private float rotateAngle = 90f;

	[SerializeField] private float durationInSeconds;
	/// <summary>
	/// Counts down from `durationInSeconds` and can go slightly below zero on the frame the
	/// countdown runs out.
	/// </summary>
	private float currentTime;

	[SerializeField] private int numberOfColumns = 8;
	[SerializeField] private int numberOfRows = 5;

	[SerializeField] private CCCircuitFixerTile[] tiles;
	[SerializeField] private CCCircuitFixerTile[] startTiles;
	[SerializeField] private CCCircuitFixerTile[] endTiles;
	
	[SerializeField] private float firstTileX;
	[SerializeField] private float firstTileY;
	
	[SerializeField] public float fillSpeed;
	[SerializeField] public float fastForwardFillSpeed;
	
	/// <summary>
	/// Filled in `Awake` only from `tiles`, so `ResetTiles` can restore only tiles that were in
	/// that array at that point.
	/// </summary>
	private Dictionary<CCCircuitFixerTile, Vector3> tilesInitialRotations;

	private bool playing;
	private bool pause;
	private bool succes;
	private bool filling;
	
	[SerializeField] private int numberOfFramesToWaitBeforeShowingLosePanel;
	
	[SerializeField] private CCCircuitFixerUIController uiController;
	
	[SerializeField] private int scoreMultiplier = 5;

	private CCCircuitFixerUIController UIController
	{
		get
		{
			if (uiController == null)
			{
				uiController = FindObjectOfType<CCCircuitFixerUIController>();
			}

			return uiController;
		}
	}

	public Dictionary<CCCircuitFixerTileType, List<CCCircuitFixerTracePosition>> Configurations => configurations;
	public Dictionary<CCCircuitFixerWifiType, Sprite> WifiTypeSprites => wifiTypeSprites;
	public Dictionary<CCCircuitFixerWifiType, Sprite> WifiTypeCircuitSprites => wifiTypeCircuitSprites;
	public float DurationInSeconds => durationInSeconds;
	public float CurrentTime => currentTime;

	public CCCircuitFixerTile[] Tiles => tiles;

	public CCCircuitFixerTile[] StartTiles => startTiles;

	public CCCircuitFixerTile[] EndTiles => endTiles;

	public int NumberOfColumns => numberOfColumns;

	public int NumberOfRows => numberOfRows;

	public float FirstTileX => firstTileX;

	public float FirstTileY => firstTileY;

	/// <summary>
	/// Whole seconds left times the multiplier, only on a win: 12.7 seconds left gives 12 * 5 = 60,
	/// and a negative time is clamped to 0.
	/// </summary>
	public int Score => succes ? Mathf.FloorToInt(Mathf.Max(CurrentTime, 0f)) * scoreMultiplier : 0;

	[SerializeField] UnityEvent startEvent;

	void Awake()
	{
		tilesInitialRotations = new Dictionary<CCCircuitFixerTile, Vector3>();
		foreach (var t in tiles)
		{
			t.RotateAngle = rotateAngle;
			tilesInitialRotations.Add(t,t.transform.localEulerAngles);
		}

		foreach (var t in startTiles)
		{
			t.RotateAngle = rotateAngle;
		}

		foreach (var t in endTiles)
		{
			t.RotateAngle = rotateAngle;
		}

		setFillSpeed(fillSpeed);
	}

	protected override void Start() {
		base.Start();
		currentTime = durationInSeconds;
		playing = true;
	}

	void Update()
	{
		// Runs before the success check, so the pitch keeps rising after a win.
		if (tweenPitch)
		{
			doTweenPitch();
		}
		
		if (succes)
		{
			return;
		}
		
		// The `>= 0` guard stops the countdown once time runs out, so the timer calls `StartFill`
		// on a single frame.
		if (playing && !pause && !filling && currentTime >= 0)
		{
			currentTime -= Time.deltaTime;
			if (currentTime <= 0)
			{
				StartFill();
			}
		}

		if (filling)
		{
			// Checked before the still-filling loops, so a completed end tile wins even while
			// other tiles are still filling.
			foreach (var t in EndTiles)
			{
				if (t.Completed())
				{
					filling = false;
					succes = true;
					pause = true;
					UIController.ShowEndPanel(true, true);
					PrileRel.Cybercity.CCSoundManager.Instance.StopLoopingSound(fillingLoop);
					return;
				}
			}
			foreach (var t in startTiles)
			{
				if (t.Filling)
				{
					return;
				}
			}
			foreach (var t in tiles)
			{
				if (t.Filling)
				{
					return;
				}
			}
			foreach (var t in endTiles)
			{
				if (t.Filling)
				{
					return;
				}
			}
			// Reached only when no start, normal or end tile is filling, meaning the flow stopped
			// before any end tile was completed.
			filling = false;
			PrileRel.Cybercity.CCSoundManager.Instance.StopLoopingSound(fillingLoop);
			pause = true;
			UIController.ShowEndPanel(false, true);
		}
	}

	void setFillSpeed(float speed)
	{
		foreach (var t in tiles)
		{
			t.FillSpeed = speed;
		}
		foreach (var t in startTiles)
		{
			t.FillSpeed = speed;
		}
		foreach (var t in endTiles)
		{
			t.FillSpeed = speed;
		}
	}

	/// <summary>
	/// Only rotatable tiles are changed, so fixed tiles keep their button state.
	/// </summary>
	void setInteractable(bool interactable)
	{
		foreach (var t in tiles)
		{
			if (t.CanRotate)
			{
				t.Button.interactable = interactable;
			}
		}
	}
	
	public void StartFill()
	{
		// Guards against a second start, for example a player's call followed by the timer running
		// out, which would start another looping sound.
		if (filling)
		{
			return;
		}
		filling = true;
		startEvent.Invoke();
		setInteractable(false);

		PrileRel.Cybercity.CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME2_CIRCUIT_GO, false);
		fillingLoop = PrileRel.Cybercity.CCSoundManager.Instance.PlayLoopSoundFx(C.AUDIO_MINIGAME2_CIRCUIT_LOOP);
		fillingLoop.pitch = 1f;
	}

	private AudioSource fillingLoop;
	private bool tweenPitch;
	
	void doTweenPitch()
	{
		// Raises the pitch by one unit per second, so going from 1 to 3 takes about two seconds;
		// the flag also clears if the loop is missing or stopped.
		if (fillingLoop != null && fillingLoop.isPlaying && fillingLoop.pitch < 3f)
		{
			fillingLoop.pitch += Time.deltaTime;
		}
		else
		{
			tweenPitch = false;
		}
	}

	/// <summary>
	/// Restores rotations and fill state but not the timer or the win flag; `Retry` resets those.
	/// </summary>
	public void ResetTiles()
	{
		foreach (var t in tiles)
		{
			t.transform.localEulerAngles = tilesInitialRotations[t];
			t.RotateDone();
			t.Reset();
		}
		foreach (var t in startTiles)
		{
			t.Reset();
		}
		foreach (var t in endTiles)
		{
			t.Reset();
		}
		setFillSpeed(fillSpeed);
		filling = false;
		setInteractable(true);
	}

	/// <summary>
	/// Can be called before filling starts; the pitch ramp then has no effect until the loop is
	/// playing.
	/// </summary>
	public void FastForward()
	{
		setFillSpeed(fastForwardFillSpeed);
	    tweenPitch = true;
	}

	public void StartPause()
	{
		pause = true;
		MinigamePause();
	}

	public void EndPause()
	{
		pause = false;
		MinigameResume();
	}

	/// <summary>
	/// Puts the timer and flags back to their `Start` values so `Update` counts down again.
	/// </summary>
	public void Retry()
	{
		ResetTiles();
		setFillSpeed(fillSpeed);
		currentTime = durationInSeconds;
		playing = true;
		pause = false;
		succes = false;
		filling = false;
	}

	/// <summary>
	/// Uses the win flag set by `Update`, so it is only meaningful after an end panel has been
	/// shown.
	/// </summary>
	public void SendGameEndEvents()
	{
		if (succes)
		{
			MinigameSucceeds(Score);
		}
		else
		{
			MinigameFails();
		}
	}
}
