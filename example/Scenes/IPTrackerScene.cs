// Scene `iptracker`: the IP-tracker minigame: three clients and three servers in two toggle groups, the route solution
// that fades in on a win, the timer, the ready/pause/result panel and the Pause, Retry and Back buttons.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static partial class Scenes
    {
        [Scene("iptracker")]
        static void IPTracker()
        {
            MainCamera();
            var canvas = Go("Canvas").Add<Canvas>().gameObject;
            var game = Go("IPTracker", canvas.transform);
            var ctrl = game.Add<CCIPTrackerController>();
            var clientGroup = Go("Clients", game.transform, -3, 0).Add<ToggleGroup>();
            var serverGroup = Go("Servers", game.transform, 3, 0).Add<ToggleGroup>();
            var clients = new Toggle[3];
            var servers = new Toggle[3];
            for (int i = 0; i < 3; i++)
            {
                clients[i] = IPTrackerToggle("Client" + (i + 1), clientGroup, 1 - i, "client", ctrl);
                servers[i] = IPTrackerToggle("Server" + (i + 1), serverGroup, 1 - i, "server", ctrl);
            }

            // The route drawn between the right client and server: hidden until the tween fades it in.
            var route = Go("RouteSolution", game.transform);
            route.Add<Image>(im => { im.sprite = Sprite("route_solution"); im.color = new Color(1, 1, 1, 0); });
            var tween = route.Add<TweenAlpha>(t => { t.duration = 1f; t.target = route; t.enabled = false; });

            var ui = Go("IPTrackerUI", canvas.transform).Add<CCIPTrackerUIController>();
            ctrl.Set("durationInSeconds", 30f).Set("scoreMultiplier", 5).Set("_questId", "QueZ2Q2_01").Set("uiController", ui)
                .Set("clientGroup", clientGroup).Set("serverGroup", serverGroup).Set("clients", clients).Set("servers", servers)
                .Set("correctClient", clients[1]).Set("correctServer", servers[2]).Set("routeSolutionTweenAlpha", tween);

            MinigameUI(ui, ctrl, "Trova il client e il server del percorso.\nPremi Pausa per iniziare.");
        }

        /// <summary>A client or server toggle: its Background is the target graphic with the sprite, Checkmark shows when on.</summary>
        static Toggle IPTrackerToggle(string name, ToggleGroup group, float y, string sprite, CCIPTrackerController ctrl)
        {
            var g = Go(name, group.transform, 0, y * 2);
            var bg = Go(name + "Background", g.transform).Add<Image>(im => im.sprite = Sprite(sprite));
            var check = Go(name + "Checkmark", g.transform).Add<Image>(im => { im.sprite = Sprite("checkmark"); im.enabled = false; });
            var t = g.Add<Toggle>(x => { x.group = group; x.targetGraphic = bg; x.graphic = check; });
            g.Add<CCIPTrackerToggle>(x => x.Set("defaultSprite", Sprite(sprite)).Set("wrongRouteSprite", Sprite(sprite + "_wrong_route")));
            t.onValueChanged.Wire(ctrl, "ToggleSelected");
            return t;
        }
    }
}
