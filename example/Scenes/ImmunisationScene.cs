// Scene `immunisation`: the device-immunisation minigame. Columns of digits fall on a screen of 8 × 8 cells; some
// fall infected (shown as INFECTED by `show`); tapping an infected column cleanses it. The game opens paused on the
// ready panel: PauseButton plays and pauses; the end panel offers Retry (after a loss) and Back.
using PrileRel.Cybercity.Minigame.DeviceImmunisation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The scene is built in dependency order: first the digit prefab, then the column prefab
        /// that references it, then the screen, then the UI. The controller and the UI controller
        /// are wired to each other last, because their fields point at objects created above.
        /// </summary>
        [Scene("immunisation")]
        static void Immunisation()
        {
            // These two constants drive the column box, the screen offset and the controller's
            // _numCols and _numRows together.
            const int cols = 8, rows = 8;
            // The describer prints INFECTED for an infected column and an empty string otherwise.
            Host.Describers[typeof(CCDeviceImmunisationDigitColumn)] = c => ((CCDeviceImmunisationDigitColumn)c).Infected ? "INFECTED" : "";
            MainCamera();

            // The digit prefab: a sprite that shows a random digit (or virus) glyph and fades; a quick alpha flash
            // when it is cleansed.
            var digit = Prefab("Digit");
            digit.Add<SpriteRenderer>();
            // The tween fades from 1 to 0 over 0.3 s. It starts disabled, so it does not play when
            // the digit is created; the digit receives it as tweenAlpha.
            var flash = digit.Add<TweenAlpha>(t => { t.from = 1f; t.to = 0f; t.duration = 0.3f; t.enabled = false; });
            // ImmunisationSprites builds digit_0 … digit_9 for the regular glyphs and virus_0 …
            // virus_2 for the infected ones.
            digit.Add<CCDeviceImmunisationDigit>(d => d.Set("_regularColor", new Color(0.2f, 1f, 0.4f, 1f)).Set("_infectedColor", Color.red)
                .Set("_sprites", ImmunisationSprites("digit_", 10)).Set("_infectedSprites", ImmunisationSprites("virus_", 3)).Set("tweenAlpha", flash));

            // The column prefab: its box covers all its rows (row i sits at local y = -i) to take the taps.
            var column = Prefab("DigitColumn");
            // With rows = 8 the box is 1 × 8, with its offset at y = -(8 - 1) / 2 = -3.5. It
            // therefore spans y from -7.5 to 0.5, which covers row centres 0 to -7 with half a
            // unit to spare at each end. As a trigger it detects taps without pushing anything.
            column.Add<BoxCollider2D>(b => { b.size = new Vector2(1, rows); b.offset = new Vector2(0, -(rows - 1) / 2f); b.isTrigger = true; });
            var columnPrefab = column.Add<CCDeviceImmunisationDigitColumn>(c => c.Set("_digitPrefab", digit.GetComponent<CCDeviceImmunisationDigit>())
                .Set("_minFallSpeed", 0.1f).Set("_maxFallSpeed", 0.13f));

            var game = Go("DeviceImmunisation");
            // For 8 × 8 the screen sits at (-3.5, 3.5). Rows run down from local y = 0, so a
            // column's rows span 3.5 to -3.5, which is vertically centred on the origin.
            var screen = Go("Screen", game.transform, -(cols - 1) / 2f, (rows - 1) / 2f);
            var controller = game.Add<CCDeviceImmunisationController>();

            var ui = Go("ImmunisationUI");
            TextMeshProUGUI Text(string name, Transform parent, float x, float y, string text = "") =>
                Go(name, parent, x, y).Add<TextMeshProUGUI>(t => t.text = text);
            var score = Text("ScoreText", ui.transform, -6, 4.5f);
            var infections = Text("InfectionsText", ui.transform, 6, 4.5f);
            var threatBg = Go("ThreatLevel", ui.transform, 0, -4.5f).Add<Image>();
            var threatText = Text("ThreatLevelText", threatBg.transform, 0, 0);
            // Each flash is a transparent white Image whose disabled tween fades alpha from `from`
            // to 0. The Flash overlay goes from 0.5 to 0 in 0.3 s; FinalFlash goes from 1 to 0 in
            // 1 s.
            TweenAlpha Flash(string name, float from, float duration) => Go(name, ui.transform).Add<Image>(i => i.color = new Color(1, 1, 1, 0)).gameObject
                .Add<TweenAlpha>(t => { t.from = from; t.to = 0f; t.duration = duration; t.enabled = false; });
            var flashTween = Flash("Flash", 0.5f, 0.3f);
            var finalFlashTween = Flash("FinalFlash", 1f, 1f);
            var uic = ui.Add<CCDeviceImmunisationUIController>();
            // The click calls OnPauseButton, looked up by name on the UI controller.
            Go("PauseButton", ui.transform, 6, -4.5f).Add<Button>().onClick.Wire(uic, "OnPauseButton");

            // ReadyPanel stays active, so it is what shows at start. The end panel is hidden below
            // until the UI controller, which holds it as "panel", shows it.
            var ready = Go("ReadyPanel", ui.transform);
            Text("ReadyText", ready.transform, 0, 0, "Tocca le colonne infette! Premi Pausa per iniziare");
            var panel = Go("Panel", ui.transform);
            var title = Text("PanelTitle", panel.transform, 0, 1);
            var description = Text("PanelDescription", panel.transform, 0, 0);
            var panelScore = Text("PanelScore", panel.transform, 0, -1);
            var retry = Go("RetryButton", panel.transform, -2, -2.5f);
            retry.Add<Button>().onClick.Wire(uic, "OnRetryButton");
            var back = Go("BackButton", panel.transform, 2, -2.5f);
            back.Add<Button>().onClick.Wire(uic, "OnBackButton");
            panel.SetActive(false);

            // The UI controller and the game controller receive references to each other, one here
            // and one in the next statement.
            controller.Set("uiController", uic).Set("_numCols", cols).Set("_numRows", rows).Set("_screenContainer", screen)
                .Set("_digitColumnPrefab", columnPrefab).Set("_infectionsPerGame", 10).Set("_requestedCleansings", 5)
                .Set("_generationsPerLoop", 2).Set("_minColumnGenerationTime", 0.2f).Set("_maxColumnGenerationTime", 0.4f)
                .Set("_nextInfectionMinCountdown", 6).Set("_nextInfectionMaxCountdown", 12).Set("_scorePerCleansing", 10)
                .Set("_questId", "QueZ4Q1_01");
            // The four threat names run from critical to low. The back button is stored under
            // panelCCButton.
            uic.Set("controller", controller).Set("scoreText", score).Set("infectionsText", infections).Set("threatLevelText", threatText)
                .Set("threatLevelNames", new[] { "CRITICO", "ALTO", "MEDIO", "BASSO" }).Set("threatLevelBg", threatBg)
                .Set("highThreatColor", Color.red).Set("lowThreatColor", Color.green).Set("flashTween", flashTween)
                .Set("finalFlashTween", finalFlashTween).Set("panel", panel).Set("readyPanel", ready).Set("panelTitle", title)
                .Set("panelDescription", description).Set("panelScore", panelScore).Set("scoreSuffix", " pt")
                .Set("panelRetryButton", retry).Set("panelCCButton", back);
        }

        /// <summary>
        /// Returns prefix + 0 through prefix + (n - 1). For example, ("virus_", 3) gives virus_0,
        /// virus_1 and virus_2; n = 0 gives an empty array.
        /// </summary>
        static Sprite[] ImmunisationSprites(string prefix, int n)
        {
            var s = new Sprite[n];
            for (int i = 0; i < n; i++) s[i] = Sprite(prefix + i);
            return s;
        }
    }
}
