/*
 * Drives the "inventory" scene by dragging and clicking slots and checks the drop zones' feedback,
 * item use events, the backpack's content and the kit timer. At returns where a piece of text sits
 * in the output and fails the test when it is absent, so comparing two At results proves both
 * lines exist and in which order they came. Kit durations depend on the saved level of each kit
 * type.
 */
using PrileRel.Cybercity;
using Xunit;

namespace Tests
{
    public class InventoryTests
    {
        /// <summary>
        /// The message names the missing text, which Assert.True alone would not show.
        /// </summary>
        static int At(string o, string s) { int i = o.IndexOf(s); Assert.True(i >= 0, "missing: " + s); return i; }

        [Fact]
        public void MatchingDropUsesTheItemAndCompletesTheZone()
        {
            var o = Run.Scene("inventory", "wait 0.1", "drag SlotConnector 4 -2", "wait 0.3", "show");
            // The quantity label is hidden only after the drag has begun.
            Assert.True(At(o, "BeginDrag") < At(o, "[hud] SlotConnectorQuantity hidden"));
            // Both connector zones light up during the drag, ZoneUsb in green; the passkey zone
            // does not.
            At(o, "[zone] ZoneUsb Highlight color=RGBA(0.00, 1.00, 0.00");
            At(o, "[zone] ZoneLan Highlight");
            Assert.DoesNotContain("ZonePasskey Highlight", o);
            Assert.DoesNotContain("ZoneUsb CollideMismatch", o);
            // Over the matching zone the collision is the plain kind, in red, never a mismatch.
            At(o, "ZoneUsb Collide color=RGBA(1.00, 0.00");
            // The drop event must precede the inventory's use of the item.
            Assert.True(At(o, "EventType=OnDrop DropZone=ZoneUsb") < At(o, "ItemUsed TargetInventoryName=BackpackInventory EventItem=item_connector_usb"));
            At(o, "EventType=DropOk");
            At(o, "[hud] SlotConnectorQuantity shown");
            At(o, "items: item_connector_usb x1, item_passkey_blue x1");
            At(o, "ZoneUsb (4, -2) sprite=drop_zone drop=off");          // closed: no trigger any more
            At(o, "ZoneUsbAction (4, -2) sprite=drop_complete\n");
            At(o, "ZoneUsbPlug (4, -2) sprite=plug_item_connector_usb\n");
            At(o, "    ZoneUsbOk ");
            o = Run.More("call SlotConnector set_item Pack/item_passkey_blue", "show SlotConnector");   // a single item: no count
            At(o, "SlotConnectorQuantity (-5.6, 3.6) text=\"\"\n");
        }

        [Fact]
        public void WrongDropErrsSlidesBackAndACompletedZoneIgnoresDrags()
        {
            // This drag completes ZoneUsb, so the next one meets a closed zone.
            Run.Scene("inventory", "wait 0.1", "drag SlotConnector 4 -2");
            // Dropping on ZoneLan is a mismatch: ZoneUsb stays silent and nothing is used.
            var o = Run.More("drag SlotConnector 0 -2", "show SlotConnector");
            Assert.DoesNotContain("ZoneUsb", o);
            At(o, "ZoneLan CollideMismatch");
            Assert.DoesNotContain("ZoneLan Collide ", o);
            Assert.True(At(o, "EventType=DropError") < At(o, "EventType=NoDrop"));
            Assert.DoesNotContain("ItemUsed", o);
            // Right after the failed drop the slot is not yet back at (-6, 4); it gets there
            // within 0.3 s.
            Assert.DoesNotContain("SlotConnector (-6, 4)", o);
            At(Run.More("wait 0.3", "show SlotConnector", "show BackpackInventory"), "SlotConnector (-6, 4)");
            At(Run.More("show BackpackInventory"), "items: item_connector_usb x1,");
        }

        [Fact]
        public void KitRunsItsDurationThenHidesTheSlot()
        {
            // Clicking SlotKit again after 1 s starts no second kit: one Activate only.
            var o = Run.Scene("inventory", "wait 0.1", "show KitTimer", "click SlotKit", "wait 1", "click SlotKit", "show SlotKit", "show Player");
            At(o, "text=\"00':12\"");                                   // attack kit, saved level 2: 12 s
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "EventType=Activate EventVO=\\{actor=Player\\}"));
            // With 10.96 s left the timer reads 00':10, so the display drops the fraction.
            At(o, "KitTimer (6, 3.4) text=\"00':10\"");
            At(o, "kit=Attack remaining=10.96");
            // 10.96 − 10.88 leaves 0.08 s, so no Deactivate yet; the next 0.1 s wait passes the
            // end.
            o = Run.More("wait 10.88", "show Player");
            Assert.DoesNotContain("Deactivate", o);
            o = Run.More("wait 0.1", "show SlotKit", "show Player");
            At(o, "CCKitEvent EventType=Deactivate EventVO={actor=Player}");
            At(o, "SlotKit (6, 4) image=icon_item_kit_attack alpha=0.00");
            At(o, "kit=None remaining=0");
        }

        [Fact]
        public void KitDurationIsReadAtItsSavedLevelWhenUsedAndASecondKitWaits()
        {
            Run.Scene("inventory", "wait 0.1");
            // The levels are changed after the scene has loaded and still apply, so the duration
            // is read when a kit is used.
            CCSaveManagerToolbox.Instance.SetKitItemLevel(C.KIT_ATTACK_PREFIX, 5);   // ka_level_5: 18 s
            CCSaveManagerToolbox.Instance.SetKitItem(C.KIT_TECH_PREFIX, CCKitType.Tech, 3);           // kt_level_3: 12 s
            // The tech kit requested while the attack kit runs is not started: a single Activate.
            var o = Run.More("call Player UseKit Attack", "call Player UseKit Tech", "show Player");
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(o, "EventType=Activate"));
            At(o, "kit=Attack remaining=17.96");
            // After 18 s the attack kit is over and the tech kit can start, Deactivate logged
            // before Activate.
            o = Run.More("wait 18", "call Player UseKit Tech", "show Player");
            Assert.True(At(o, "Deactivate") < At(o, "Activate"));
            At(o, "kit=Tech remaining=11.98");
            // The slot follows Player2's attack kit started after it; the player's tech kit ending first leaves it running.
            o = Run.More("call Player2 UseKit Attack", "wait 15", "show KitTimer");
            // The player's 11.98 s tech kit ends during the 15 s wait, while Player2's 18 s kit
            // has just under 3 s left.
            At(o, "Deactivate EventVO={actor=Player}");
            At(o, "KitTimer (6, 3.4) text=\"00':02\"");
        }
    }
}
