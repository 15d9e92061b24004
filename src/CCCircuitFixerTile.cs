/*
 * Models one rotatable tile of a circuit grid and the trace segments it carries. GetTrace turns a
 * grid side into whichever stored trace currently faces that side, based on the tile's z rotation.
 * Awake and RotateDone use it to link each facing trace with the opposite trace of the
 * neighbouring tile. Rotate first unlinks the neighbours and then starts a rotation tween, so the
 * links stay broken until RotateDone runs. Fill state is read by polling the traces, and Reset
 * empties them all.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using PrileRel.Cybercity;

public class CCCircuitFixerTile : SerializedMonoBehaviour
{
    private float fillSpeed;

    [SerializeField] public CCCircuitFixerController Controller;
    [SerializeField] private TweenRotation tweenRotation;
    /// <summary>
    /// Traces keyed by their position in the unrotated layout. GetTrace and WifiType index this
    /// directly, so every key they ask for must be present.
    /// </summary>
    [OdinSerialize] private Dictionary<CCCircuitFixerController.CCCircuitFixerTracePosition, CCCircuitFixerTrace> traces;
    [SerializeField] public CCCircuitFixerTile LeftTile;
    [SerializeField] public CCCircuitFixerTile TopTile;
    [SerializeField] public CCCircuitFixerTile RightTile;
    [SerializeField] public CCCircuitFixerTile BottomTile;
    [SerializeField] public CCCircuitFixerTile WifiTile;
    [OdinSerialize] private CCCircuitFixerController.CCCircuitFixerTileType type;
    [OdinSerialize] private CCCircuitFixerController.CCCircuitFixerWifiType wifiType;
    [SerializeField] private bool canRotate;
    /// <summary>
    /// GetTrace divides the live z angle by this value to count steps, so it must match the step
    /// that Rotate adds.
    /// </summary>
    private float rotateAngle = 90;

    private Button button;
    private RectTransform rectTransform;

    public float RotateAngle { get => rotateAngle; set => rotateAngle = value; }
    public float FillSpeed
    {
        set
        {
            fillSpeed = value;
            foreach (CCCircuitFixerTrace item in traces.Values)
            {
                item.FillSpeed = fillSpeed;
            }
        }
    }
    public bool Filling
    {
        get
        {
            foreach (CCCircuitFixerTrace item in traces.Values)
            {
                if (item.Filling) return true;
            }
            return false;
        }
    }
    /// <summary>
    /// True if any active trace is full, whereas Completed needs every active trace full. Rotate
    /// uses this to lock a tile once current has entered it.
    /// </summary>
    public bool Filled
    {
        get
        {
            foreach (CCCircuitFixerTrace item in traces.Values)
            {
                if (item.isActiveAndEnabled && item.Filled) return true;
            }
            return false;
        }
    }    
    public Dictionary<CCCircuitFixerController.CCCircuitFixerTracePosition, CCCircuitFixerTrace> Traces { get => traces; }
    public CCCircuitFixerController.CCCircuitFixerTileType Type { get => type; }
    /// <summary>
    /// Setting this swaps the sprites of the WifiStart trace and its parent for the controller's
    /// sprites for the type, then resizes both images to native size.
    /// </summary>
    public CCCircuitFixerController.CCCircuitFixerWifiType WifiType
    {
        get { return wifiType; }
        set
        {
            wifiType = value;
            Image wifiTrace = traces[CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart].GetComponent<Image>();
            wifiTrace.sprite = Controller.WifiTypeSprites[wifiType];
            wifiTrace.SetNativeSize();
            Image wifiCircuitTrace = traces[CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart].parent.GetComponent<Image>();
            wifiCircuitTrace.sprite = Controller.WifiTypeCircuitSprites[wifiType];
            wifiCircuitTrace.SetNativeSize();
        }
    }
    public bool CanRotate { get => canRotate; }
    public Button Button
    {
        get
        {
            if (button == null)
            {
                button = GetComponent<Button>();
            }
            return button;
        }
    }
    public RectTransform RectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }
            return rectTransform;
        }
    }

    /// <summary>
    /// Start and End tiles keep their button state as it is. Other tiles are clickable only when
    /// rotatable, and Empty tiles are forced to be non-rotatable.
    /// </summary>
    private void Awake() {
        if (type != CCCircuitFixerController.CCCircuitFixerTileType.Start && type != CCCircuitFixerController.CCCircuitFixerTileType.End) {
            Button.interactable = canRotate;
        }

        if (type == CCCircuitFixerController.CCCircuitFixerTileType.Empty) {
            canRotate = false;
            Button.interactable = canRotate;
        }

        setAdjacentTraces();
    }

    public void Reset() {
        foreach (CCCircuitFixerTrace item in traces.Values) {
            item.Reset();
        }
    }

    /// <summary>
    /// Does nothing while the tile is non-rotatable, filling, filled, or of a fixed type, so
    /// current already flowing is never cut by a turn.
    /// </summary>
    public void Rotate()
    {
        if (!canRotate) return;

        if (Filling || Filled) return;

        if (type == CCCircuitFixerController.CCCircuitFixerTileType.Empty || type == CCCircuitFixerController.CCCircuitFixerTileType.Start || type == CCCircuitFixerController.CCCircuitFixerTileType.End) return;

        // After the turn a different trace faces each side, so the neighbours' links into this
        // tile are cleared first.
        resetAdjacentTraces();

        tweenRotation.Play(new Vector3(
            RectTransform.localEulerAngles.x,
            RectTransform.localEulerAngles.y,
            RectTransform.localEulerAngles.z + rotateAngle)
        );
        CCSoundManager.Instance.PlaySoundFx(C.AUDIO_MINIGAME2_TILE_ROTATE, false);
    }
    /// <summary>
    /// This must run after the turn has finished, because GetTrace reads the live localEulerAngles.
    /// </summary>
    public void RotateDone() {
        setAdjacentTraces();
    }

    /// <summary>
    /// Start and End tiles skip this, but their neighbours still link to them because each link is
    /// made in both directions.
    /// </summary>
    private void setAdjacentTraces() {
        if (type == CCCircuitFixerController.CCCircuitFixerTileType.Start || type == CCCircuitFixerController.CCCircuitFixerTileType.End) return;

        GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Left).SetTraceInAdjacentTile(LeftTile != null ? LeftTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Right) : null, true);
        GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Right).SetTraceInAdjacentTile(RightTile != null ? RightTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Left) : null, true);
        GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Top).SetTraceInAdjacentTile(TopTile != null ? TopTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Bottom) : null, true);
        GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Bottom).SetTraceInAdjacentTile(BottomTile != null ? BottomTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Top) : null, true);
    }
    /// <summary>
    /// The link is one-way: only this tile's WifiStart trace points at the partner. The partner
    /// also takes on this tile's wifi type, which updates its sprites.
    /// </summary>
    public void SetWifiTrace() {
        if (WifiTile != null) {
            traces[CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart].SetWifiTrace(WifiTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart), false);
            WifiTile.WifiType = wifiType;
        }
    }

    private void resetAdjacentTraces() {
        if (LeftTile) LeftTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Right).SetTraceInAdjacentTile(null, false);
        if (RightTile) RightTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Left).SetTraceInAdjacentTile(null, false);
        if (TopTile) TopTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Bottom).SetTraceInAdjacentTile(null, false);
        if (BottomTile) BottomTile.GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Top).SetTraceInAdjacentTile(null, false);
    }

    /// <summary>
    /// Any position past Bottom other than WifiStart returns null with a warning. WifiStart ignores
    /// rotation.
    /// </summary>
    public CCCircuitFixerTrace GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition position) {
        if (position > CCCircuitFixerController.CCCircuitFixerTracePosition.Bottom && position != CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart) {
            Debug.LogWarning("Please une only Right, Top, Left, Bottom or WifiStart. You asked for " + position);
            return null;
        }

        if (position == CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart) {
            return traces[CCCircuitFixerController.CCCircuitFixerTracePosition.WifiStart];
        }

        // For example, z 180 with a 90 step gives 2. A z near 359.9 rounds to 4, which the modulo
        // folds back to 0.
        int dif = Mathf.RoundToInt(RectTransform.localEulerAngles.z / rotateAngle);
        // With 2 steps, asking for the side with value 1 returns the trace stored at value 3.
        CCCircuitFixerController.CCCircuitFixerTracePosition pos = (CCCircuitFixerController.CCCircuitFixerTracePosition)(((int)position + dif) % 4);
        // On a Wifi tile, a side that resolves to Right is served by the WifiEnd trace.
        if (type == CCCircuitFixerController.CCCircuitFixerTileType.Wifi && pos == CCCircuitFixerController.CCCircuitFixerTracePosition.Right) {
            return traces[CCCircuitFixerController.CCCircuitFixerTracePosition.WifiEnd];
        }
        return traces[pos];
    }

    /// <summary>
    /// Fill() with no predecessor marks the trace as entered from its right end. Once full, it
    /// hands off to its adjacent trace, or to its leftTraces if no adjacent trace is set.
    /// </summary>
    public void StartFromLeft() {
        GetTrace(CCCircuitFixerController.CCCircuitFixerTracePosition.Left).Fill();
    }

    /// <summary>
    /// A tile whose traces are all inactive counts as not completed.
    /// </summary>
    public bool Completed() {
        bool anyActive = false;
        foreach (var item in traces.Values) {
            if (item.isActiveAndEnabled) {
                anyActive = true;
                if (!item.Filled) return false;
            }
        }
        if (!anyActive) return false;

        return true;
    }
}
