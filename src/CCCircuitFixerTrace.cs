/*
 * Animates one circuit segment as an Image fill and passes the signal on once the segment is full.
 * Fill works out which end the signal entered by comparing the caller with the linked traces.
 * Update then grows fillAmount over a duration taken from the segment's width and the speed. A
 * trace entered from the left hands off to its wifi partner or its rightTraces. A trace entered
 * from the right hands off to its adjacent trace in the next tile or its leftTraces.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))] public class CCCircuitFixerTrace : MonoBehaviour
{
    [SerializeField] private CCCircuitFixerTrace[] leftTraces;
    [SerializeField] private CCCircuitFixerTrace[] rightTraces;
    [SerializeField] private CCCircuitFixerTrace adjacentTrace;
    [SerializeField] private CCCircuitFixerTrace wifiTrace;

    private float fillTime;
    private float fillSpeed;
    private RectTransform rectTransform;
    private Image trace;
    /// <summary>
    /// Records which end the signal entered, which sets both the fill origin and the hand-off
    /// direction.
    /// </summary>
    private bool fromLeft = true;
    private bool filling;
    private float elapsedTime;

    /// <summary>
    /// The duration is width over speed: a 120-wide trace at 240 per second fills in 0.5 seconds.
    /// </summary>
    public float FillSpeed { set { fillSpeed = value; fillTime = RectTransform.rect.width / fillSpeed; } }

    private RectTransform RectTransform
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
    public Transform parent { get { return transform.parent; } }
    private Image Trace
    {
        get
        {
            if (trace == null)
            {
                trace = GetComponent<Image>();
            }
            return trace;
        }
    }
    public bool Filling { get => filling; }
    public bool Filled { get => Trace.fillAmount >= 1; }

    private void Awake()
    {
        Trace.fillAmount = 0;
    }

    /// <summary>
    /// Lerp clamps f at 1, so the first frame past fillTime snaps the trace full and triggers the
    /// hand-off.
    /// </summary>
    private void Update() {
        if (filling && Trace.fillAmount < 1) {
            elapsedTime += Time.deltaTime;
            var f = elapsedTime / fillTime;
            Trace.fillAmount = Mathf.Lerp(0, 1, f);
            if (Trace.fillAmount >= 1) {
                filling = false;
                // A link that is set but inactive blocks the hand-off, because the loops run only
                // when no link is set.
                if (!fromLeft && adjacentTrace != null) {
                    if (adjacentTrace.isActiveAndEnabled) {
                        adjacentTrace.Fill(this);
                    }
                }
                else if (fromLeft && wifiTrace != null) {
                    if (wifiTrace.isActiveAndEnabled) {
                        wifiTrace.Fill(this);
                    }
                }
                else if (fromLeft) {
                    foreach (CCCircuitFixerTrace item in rightTraces) {
                        if (item.isActiveAndEnabled) item.Fill(this);
                    }
                } else {
                    foreach (CCCircuitFixerTrace item in leftTraces) {
                        if (item.isActiveAndEnabled) item.Fill(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The reverse call passes false, so the pair links both ways without recursing. A null trace
    /// clears only this side.
    /// </summary>
    public void SetTraceInAdjacentTile(CCCircuitFixerTrace trace, bool setCorresponding) {
        adjacentTrace = trace;
        if (setCorresponding && trace != null) trace.SetTraceInAdjacentTile(this, false);
    }
    public void SetWifiTrace(CCCircuitFixerTrace trace, bool setCorresponding) {
        wifiTrace = trace;
        if (setCorresponding && trace != null) trace.SetWifiTrace(this, false);
    }

    public void Fill() {
        fromLeft = false;
        Fill(null);
    }

    public void Fill(CCCircuitFixerTrace previousTrace) {
        // Stopping when already full keeps a signal from bouncing back through two-way links
        // forever.
        if (!isActiveAndEnabled) return;
        if (Trace.fillAmount >= 1) return;
        // With no predecessor, the earlier fromLeft is kept, which Fill() sets to false.
        if (previousTrace != null) {
            if (previousTrace == adjacentTrace) {
                fromLeft = true;
            } else if (previousTrace == wifiTrace) {
                fromLeft =false;
            } else {
                foreach (CCCircuitFixerTrace item in leftTraces) {
                    if (item == previousTrace) fromLeft = true;
                }
                foreach (CCCircuitFixerTrace item in rightTraces) {
                    if (item == previousTrace) fromLeft = false;
                }
            }
        }
        Trace.fillOrigin = fromLeft ? ((int)Image.OriginHorizontal.Left) : ((int)Image.OriginHorizontal.Right);
        filling = true;
    }

    /// <summary>
    /// fromLeft is left as it was, so it is decided again on the next Fill.
    /// </summary>
    public void Reset() {
        filling = false;
        Trace.fillAmount = 0;
        elapsedTime = 0;
    }
}
