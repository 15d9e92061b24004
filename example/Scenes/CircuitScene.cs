// Scene `circuit`: the circuit-fixer minigame. A 4x3 board of tiles (Start, End, Straight, Angle, Cross, Empty and a
// Wifi pair), the controller bound to quest QueZ1Q4_01 and its UI (timer, ready panel, end panel, buttons).
//
//        col 0      col 1       col 2       col 3
// row 0  Empty1     WifiB       Straight2   End
// row 1  Start      Straight1   Cross       Angle1
// row 2  Empty2     Angle2      Empty3      WifiA
//
// To win: rotate Straight1, Straight2, Angle1 and WifiA once each, so the current runs Start > Straight1 > Cross >
// Angle1 > WifiA ~ WifiB > Straight2 > End.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;
using Pos = CCCircuitFixerController.CCCircuitFixerTracePosition;
using TileType = CCCircuitFixerController.CCCircuitFixerTileType;
using WifiType = CCCircuitFixerController.CCCircuitFixerWifiType;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Fixed side order for the tile describer, so the open list always reads Left, Top, Right,
        /// Bottom; WifiEnd and WifiStart are not in it, so a wifi tile's open list never names its
        /// wifi traces.
        /// </summary>
        static readonly Pos[] CircuitSides = { Pos.Left, Pos.Top, Pos.Right, Pos.Bottom };

        [Scene("circuit")]
        static void Circuit()
        {
            // Lists only the sides whose trace exists and is active. The angle is rounded before
            // the modulo, so a z of 359.6 reads 360 % 360 = 0 and 270 stays 270.
            Host.Describers[typeof(CCCircuitFixerTile)] = c =>
            {
                var t = (CCCircuitFixerTile)c;
                var open = CircuitSides.Where(s => t.GetTrace(s) != null && t.GetTrace(s).gameObject.activeSelf);
                return $"tile={t.Type} z={Mathf.RoundToInt(t.transform.localEulerAngles.z) % 360} open={string.Join(",", open)}";
            };
            // The filling loop is read through Get, and pitch is appended only when that
            // AudioSource is set.
            Host.Describers[typeof(CCCircuitFixerController)] = c =>
            {
                var loop = (AudioSource)c.Get("fillingLoop");
                return $"time={((CCCircuitFixerController)c).CurrentTime:0.00}" + (loop != null ? $" pitch={loop.pitch:0.00}" : "");
            };
            MainCamera();
            var canvas = CircuitUi("Canvas", null, 0, 0);
            var game = Go("CircuitFixer");
            var controller = game.Add<CCCircuitFixerController>();
            var ui = game.Add<CCCircuitFixerUIController>();

            // Which trace keys start active for each tile type. The same dictionary goes to
            // CircuitTile to switch traces on and to the controller as its configurations; Empty
            // has an empty list, so all its traces start hidden.
            var configurations = new Dictionary<TileType, List<Pos>>
            {
                [TileType.Start] = new List<Pos> { Pos.Left, Pos.Right },
                [TileType.End] = new List<Pos> { Pos.Left },
                [TileType.Straight] = new List<Pos> { Pos.Left, Pos.Right },
                [TileType.Angle] = new List<Pos> { Pos.Left, Pos.Bottom },
                [TileType.Cross] = new List<Pos> { Pos.Left, Pos.Top, Pos.Right, Pos.Bottom },
                [TileType.Wifi] = new List<Pos> { Pos.WifiEnd, Pos.WifiStart },
                [TileType.Empty] = new List<Pos>(),
            };
            var board = CircuitUi("Board", canvas, 0, 0);
            // Indexed [row, col]. Tile places a tile at x = -150 + col * 100 and y = 100 - row *
            // 100, so row 2, col 3 lands at (150, -100); this matches the firstTileX and
            // firstTileY given to the controller.
            var grid = new CCCircuitFixerTile[3, 4];
            CCCircuitFixerTile Tile(string name, TileType type, int row, int col, float z, bool canRotate = true) =>
                grid[row, col] = CircuitTile(board, controller, configurations[type], name, type, -150 + col * 100, 100 - row * 100, z, canRotate);
            // The Empty tiles, WifiB, End and Start are built with canRotate false; the others
            // start at the listed z angles.
            Tile("Empty1", TileType.Empty, 0, 0, 0, false);
            var wifiB = Tile("WifiB", TileType.Wifi, 0, 1, 0, false);
            Tile("Straight2", TileType.Straight, 0, 2, 90);
            var end = Tile("End", TileType.End, 0, 3, 0, false);
            var start = Tile("Start", TileType.Start, 1, 0, 0, false);
            Tile("Straight1", TileType.Straight, 1, 1, 90);
            Tile("Cross", TileType.Cross, 1, 2, 0);
            Tile("Angle1", TileType.Angle, 1, 3, 270);
            Tile("Empty2", TileType.Empty, 2, 0, 0, false);
            Tile("Angle2", TileType.Angle, 2, 1, 90);
            Tile("Empty3", TileType.Empty, 2, 2, 0, false);
            var wifiA = Tile("WifiA", TileType.Wifi, 2, 3, 0);
            // Neighbours are linked after all twelve tiles exist, and edge tiles get null. For
            // example grid[0,3] (End) has no TopTile and no RightTile.
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 4; c++)
                {
                    var t = grid[r, c];
                    t.LeftTile = c > 0 ? grid[r, c - 1] : null; t.RightTile = c < 3 ? grid[r, c + 1] : null;
                    t.TopTile = r > 0 ? grid[r - 1, c] : null; t.BottomTile = r < 2 ? grid[r + 1, c] : null;
                }

            // Tiles gets the flattened grid in row-major order minus Start and End (10 tiles),
            // which go only into startTiles and endTiles.
            controller.Set("configurations", configurations)
                .Set("wifiTypeSprites", new Dictionary<WifiType, Sprite> { [WifiType.TypeO] = Sprite("wifi_o"), [WifiType.TypeI] = Sprite("wifi_i"), [WifiType.TypeX] = Sprite("wifi_x") })
                .Set("wifiTypeCircuitSprites", new Dictionary<WifiType, Sprite> { [WifiType.TypeO] = Sprite("wifi_circuit_o"), [WifiType.TypeI] = Sprite("wifi_circuit_i"), [WifiType.TypeX] = Sprite("wifi_circuit_x") })
                .Set("durationInSeconds", 30f).Set("numberOfColumns", 4).Set("numberOfRows", 3)
                .Set("tiles", grid.Cast<CCCircuitFixerTile>().Where(t => t != start && t != end).ToArray())
                .Set("startTiles", new[] { start }).Set("endTiles", new[] { end })
                .Set("firstTileX", -150f).Set("firstTileY", 100f).Set("fillSpeed", 200f).Set("fastForwardFillSpeed", 800f)
                .Set("numberOfFramesToWaitBeforeShowingLosePanel", 10).Set("uiController", ui).Set("scoreMultiplier", 5)
                .Set("_questId", "QueZ1Q4_01");
            // The controller's start event calls StartFromLeft on the start tile.
            var startEvent = new UnityEngine.Events.UnityEvent();
            startEvent.Wire(start, "StartFromLeft");
            controller.Set("startEvent", startEvent);
            // the board tool links the wifi pair both ways and gives the partner the same wifi type
            wifiA.WifiTile = wifiB; wifiB.WifiTile = wifiA;
            // Called only after both WifiTile links are set, so each call finds its partner.
            wifiA.SetWifiTrace(); wifiB.SetWifiTrace();

            // Local UI helpers. Btn adds an Image before the Button and wires its click to the
            // named method on the UI controller.
            TextMeshProUGUI Text(string name, GameObject parent, float y, string text) => CircuitUi(name, parent, 0, y).Add<TextMeshProUGUI>(t => t.text = text);
            Button Btn(string name, GameObject parent, float x, float y, string method)
            {
                var b = CircuitUi(name, parent, x, y).Add<Image>().gameObject.Add<Button>();
                b.onClick.Wire(ui, method);
                return b;
            }
            // The four control buttons sit in a row at y = -220, 100 units apart, below the board.
            var timer = Text("TimerText", canvas, 220, "");
            var play = Btn("PlayButton", canvas, -150, -220, "OnPlayButton");
            Btn("ResetButton", canvas, -50, -220, "OnResetButton");
            Btn("FastForwardButton", canvas, 50, -220, "OnFastForwardButton");
            Btn("PauseButton", canvas, 150, -220, "OnPauseButton");
            // A half-transparent black overlay over the whole canvas area.
            var overlay = CircuitUi("Overlay", canvas, 0, 0).Add<Image>(i => i.color = new Color(0, 0, 0, 0.5f));
            var ready = CircuitUi("ReadyPanel", canvas, 0, 0);
            Text("ReadyTitle", ready, 40, "RIPARA IL CIRCUITO");
            Text("ReadyDescription", ready, 0, "Ruota i componenti e fai passare la corrente.");
            var panel = CircuitUi("Panel", canvas, 0, 0);
            var title = Text("PanelTitle", panel, 80, "");
            var description = Text("PanelDescription", panel, 40, "");
            var scoreTitle = Text("PanelScoreTitle", panel, 0, "");
            var score = Text("PanelScore", panel, -40, "");
            var retry = Btn("RetryButton", panel, -60, -100, "OnRetryButton");
            var back = Btn("BackButton", panel, 60, -100, "OnBackButton");
            // The end panel starts hidden, while the ready panel is left active.
            panel.SetActive(false);
            // Retry and back are handed over as GameObjects, not as Buttons.
            ui.Set("controller", controller).Set("timer", timer).Set("panel", panel).Set("readyPanel", ready)
                .Set("panelTitle", title).Set("panelDescription", description).Set("panelScoreTitle", scoreTitle).Set("panelScore", score)
                .Set("panelRetryButton", retry.gameObject).Set("panelCCButton", back.gameObject)
                .Set("overlayImage", overlay).Set("startButton", play);
        }

        /// <summary>A UI object (with a RectTransform) under parent at a local position.</summary>
        static GameObject CircuitUi(string name, GameObject parent, float x, float y, float w = 100, float h = 100)
        {
            // Built with a RectTransform so the cast below holds. With a null parent the object
            // stays at the root, and SetParent with false keeps the local position relative to the
            // parent.
            var g = new GameObject(name, typeof(RectTransform));
            if (parent != null) g.transform.SetParent(parent.transform, false);
            g.transform.localPosition = new Vector3(x, y, 0);
            ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
            return g;
        }

        /// <summary>
        /// A tile as the board tool lays it: a button that rotates it through its TweenRotation, and a trace for each side
        /// (a wifi tile: Left, Top, Bottom and WifiEnd in the Right slot, plus WifiStart under its antenna); only the traces
        /// of the type's configuration are active, and the traces of one path feed each other at the tile's centre.
        /// </summary>
        static CCCircuitFixerTile CircuitTile(GameObject board, CCCircuitFixerController controller, List<Pos> active, string name, TileType type, float x, float y, float z, bool canRotate)
        {
            // The tile's start angle is its z rotation. Its sprite name is the lowercased type,
            // for example Angle gives circuit_tile_angle.
            var g = CircuitUi(name, board, x, y);
            g.transform.localEulerAngles = new Vector3(0, 0, z);
            g.Add<Image>(i => i.sprite = Sprite("circuit_tile_" + type.ToString().ToLower()));
            var tile = g.Add<CCCircuitFixerTile>();
            // Clicking calls Rotate. The tween starts disabled, lasts 0.2 s and calls RotateDone
            // when it finishes.
            var button = g.Add<Button>();
            button.onClick.Wire(tile, "Rotate");
            var tween = g.Add<TweenRotation>(tw => { tw.duration = 0.2f; tw.enabled = false; });
            tween.onFinished.Wire(tile, "RotateDone");

            // Traces are keyed by Pos. Each is a 50 x 10 strip, active only when its key is in the
            // type's configuration. On a wifi tile the right slot is keyed WifiEnd, so that tile
            // never holds a Pos.Right key.
            var traces = new Dictionary<Pos, CCCircuitFixerTrace>();
            CCCircuitFixerTrace Trace(Pos key, GameObject parent, float tx, float ty, float angle)
            {
                var t = CircuitUi(key.ToString(), parent, tx, ty, 50, 10);
                t.transform.localEulerAngles = new Vector3(0, 0, angle);
                t.SetActive(active.Contains(key));
                return traces[key] = t.Add<CCCircuitFixerTrace>();
            }
            // Each strip's centre sits 25 units from the tile centre, so the 50-unit strip reaches
            // from the edge to the middle; its angle turns it to face its side.
            var left = Trace(Pos.Left, g, -25, 0, 0);
            var top = Trace(Pos.Top, g, 0, 25, 270);
            var right = Trace(type == TileType.Wifi ? Pos.WifiEnd : Pos.Right, g, 25, 0, 180);
            var bottom = Trace(Pos.Bottom, g, 0, -25, 90);
            // Link overwrites each trace's rightTraces with the other trace; it does not append.
            void Link(CCCircuitFixerTrace a, CCCircuitFixerTrace b) { a.Set("rightTraces", new[] { b }); b.Set("rightTraces", new[] { a }); }
            // Every trace is cleared to empty arrays first. The links below must come after this
            // step, or it would wipe them.
            foreach (var t in traces.Values) t.Set("leftTraces", new CCCircuitFixerTrace[0]).Set("rightTraces", new CCCircuitFixerTrace[0]);
            // The wifi path runs one way: WifiStart, under the antenna, takes WifiEnd as its left
            // trace and has no right traces, while WifiEnd feeds WifiStart.
            if (type == TileType.Wifi)
            {
                var antenna = CircuitUi("Antenna", g, 0, 0).Add<Image>();
                var wifi = Trace(Pos.WifiStart, antenna.gameObject, 0, 0, 0);
                wifi.Set("leftTraces", new[] { right }).Set("rightTraces", new CCCircuitFixerTrace[0]);
                right.Set("rightTraces", new[] { wifi });
            }
            else if (type == TileType.Angle) Link(left, bottom);
            else if (type != TileType.Empty && type != TileType.End) Link(left, right);
            // Cross also joins top to bottom, separately from its left-right path.
            if (type == TileType.Cross) Link(top, bottom);
            // the power comes in at the start tile's left edge and turns back through its centre
            if (type == TileType.Start) left.Set("leftTraces", new[] { right });
            // Every tile starts with wifi type TypeI.
            tile.Set("Controller", controller).Set("tweenRotation", tween).Set("traces", traces).Set("type", type)
                .Set("wifiType", WifiType.TypeI).Set("canRotate", canRotate);
            return tile;
        }
    }
}
