// Scene `password`: the social-engineering minigame: a note with a hint, four passwords in a toggle group, Submit with
// three attempts, the wrong-password overlay, the timer and attempts texts, the ready/pause/result panel and the buttons.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("password")]
        static void Password()
        {
            MainCamera();
            var canvas = Go("Canvas").Add<Canvas>().gameObject;
            var game = Go("SocialEngineering", canvas.transform);
            var ctrl = game.Add<CCSocialEngineeringController>();
            var group = Go("Passwords", game.transform).Add<ToggleGroup>(g => g.allowSwitchOff = true);
            var words = new[] { "Micio1990", "Birba1990", "Birba2000", "Gatto1990" };
            Toggle correct = null;
            for (int i = 0; i < words.Length; i++)
            {
                var t = PasswordToggle(words[i], group, 1.5f - i);
                if (words[i] == "Birba1990") correct = t;
            }

            var note = Go("Note", game.transform, -4, 0);
            var noteText = Go("NoteText", note.transform).Add<TextMeshProUGUI>();
            Go("CloseNoteButton", note.transform, 0, -2).Add<Button>().onClick.Wire(ctrl, "OnCloseNoteButton");
            note.SetActive(false);
            Go("OpenNoteButton", game.transform, -4, 3).Add<Button>().onClick.Wire(ctrl, "OnOpenNoteButton");
            Go("SubmitButton", game.transform, 0, -4).Add<Button>().onClick.Wire(ctrl, "OnSubmit");
            // The overlay that flashes on a wrong password: a click on it closes it.
            var wrong = Go("WrongPasswordOverlay", game.transform);
            wrong.Add<Image>(im => im.color = new Color(1, 0, 0, 0.5f));
            Go("WrongPasswordText", wrong.transform).Add<TextMeshProUGUI>(t => t.text = "PASSWORD ERRATA");
            wrong.Add<Button>().onClick.Wire(wrong, "SetActive", false);
            wrong.SetActive(false);

            // The controller's uiController is left empty in the inspector: it finds the UI in the scene.
            var ui = Go("SocialEngineeringUI", canvas.transform).Add<CCSocialEngineeringUIController>();
            ctrl.Set("durationInSeconds", 60f).Set("scoreMultiplier", 5).Set("attempts", 3).Set("_questId", "QueZ3Q1_01")
                .Set("correctToggle", correct).Set("toggleGroup", group).Set("note", note)
                .Set("noteText", noteText).Set("noteLocalizationKey", "minigame_password_note").Set("wrongPasswordOverlay", wrong);

            MinigameUI(ui, ctrl, "Leggi il biglietto e scegli la password.\nPremi Pausa per iniziare.");
            ui.Set("attempts", Go("Attempts", ui.transform, 3, 4).Add<TextMeshProUGUI>());
        }

        /// <summary>A password toggle named after its password, with Unselected/Selected visuals swapped on change.</summary>
        static Toggle PasswordToggle(string word, ToggleGroup group, float y)
        {
            var g = Go(word, group.transform, 0, y * 1.5f);
            var off = Go(word + "Unselected", g.transform);
            off.Add<TextMeshProUGUI>(t => t.text = word);
            var on = Go(word + "Selected", g.transform);
            on.Add<TextMeshProUGUI>(t => { t.text = word; t.color = Color.green; });
            on.SetActive(false);
            var t = g.Add<Toggle>(x => x.group = group);
            var st = g.Add<CCSocialEngineeringToggle>(x => x.Set("unselected", off).Set("selected", on));
            t.onValueChanged.Wire(st, "Toggle");
            return t;
        }
    }
}
