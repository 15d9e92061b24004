/*
 * Moves the player onto pickups in the "pickups" scene and checks the pickup events, the bytecoin
 * counter, health, the collectible icons and the weapon inventory's content. Bytecoins reads the
 * number on the BytecoinText line, and the bytecoin tests compare against the count at load rather
 * than a fixed value, because a load brings back the saved economy.
 */
using System.Text.RegularExpressions;
using PrileRel.Cybercity;
using Xunit;

namespace Tests
{
    public class PickupsTests
    {
        /// <summary>
        /// Takes the digits of the first BytecoinText line; int.Parse fails when that line is
        /// missing.
        /// </summary>
        static int Bytecoins(string shown) => int.Parse(Regex.Match(shown, "BytecoinText .* text=\"(\\d+)\"").Groups[1].Value);

        [Fact]
        public void BytecoinPickedThroughTheSceneEndsInTheSavedEconomy()
        {
            int before = Bytecoins(Run.Scene("pickups", "wait 0.02", "show BytecoinText"));
            // At (-2.5, 0) the player stands on Bytecoin50.
            var o = Run.More("move Player -2.5 0", "show BytecoinText", "show Bytecoin50");
            Assert.Contains("CCPickableItemEvent PickedItem=Bytecoin50 PickedItemType=None", o);
            Assert.Contains("CCBytecoinsEvent EventType=Add Bytecoins=50", o);
            Assert.Equal(before + 50, Bytecoins(o));
            Assert.Contains("Bytecoin50 (inactive)", o);
            // A new load reads the economy back from the save file.
            Assert.Equal(before + 50, Bytecoins(Run.Scene("pickups", "wait 0.02", "show BytecoinText")));
        }

        [Fact]
        public void StrongboxPaysItsStartAndTheStealsItHeard_StealsAloneAddNothing()
        {
            int before = Bytecoins(Run.Scene("pickups", "wait 0.02", "show BytecoinText"));
            // A steal on its own leaves the counter unchanged.
            Assert.Equal(before, Bytecoins(Run.More("call Thief Steal 30", "show BytecoinText")));
            // Reaching the strongbox at (0.5, 0) raises the total by 50.
            var o = Run.More("move Player 0.5 0", "show BytecoinText");
            Assert.Contains("CCBytecoinsEvent EventType=Add Bytecoins=50", o);
            Assert.Equal(before + 50, Bytecoins(o));
        }

        [Fact]
        public void LifeKitIsRefusedAtFullLifeThenRestoresTheLifeAndFliesToItsSlot()
        {
            // At full health the kit is refused with the life_full message and stays in place as a
            // trigger.
            var o = Run.Scene("pickups", "wait 0.02", "move Player 3.5 0", "wait 0.1", "show LifeKit", "show Messages");
            Assert.Contains("[message] " + CCLocalizationToolbox.Instance.GetGeneric("life_full"), o);
            Assert.Contains("LifeKit (3.5, 0) trigger", o);
            Assert.Contains("text=\"" + CCLocalizationToolbox.Instance.GetGeneric("life_full") + "\"", o);
            Assert.DoesNotContain("PickedItemType=Life", o);

            // The player steps off to (3.5, 2), takes 4 damage (10 to 6), comes back and picks the
            // kit, back to 10/10; 0.62 s later its icon sits at the slot.
            o = Run.More("move Player 3.5 2", "call Player Damage 4 Thief 0 0", "show Player", "move Player 3.5 0", "show Player", "wait 0.62", "show Collectibles");
            Assert.Contains("health=6/10", o);
            Assert.Contains("CCPickableItemEvent PickedItem=LifeKit PickedItemType=Life", o);
            Assert.Contains("health=10/10", o);
            Assert.Contains("CollectibleIcon(Clone) (-7.96, 4.44) image=icon_life_kit", o);
            Assert.Contains("LifeKit (inactive)", Run.More("show LifeKit"));
        }

        [Fact]
        public void WeaponGoesIntoARoomyInventoryOnceAndAmmoStopsAtItsStack()
        {
            // A weapon's icon ends in the opposite corner from the life kit's, at (7.96, 4.44).
            var o = Run.Scene("pickups", "wait 0.02", "move Player -4 -3", "wait 0.62", "show Collectibles");
            Assert.Contains("CCPickableInventoryItemEvent PickedItem=Pistol PickedItemType=Army", o);
            Assert.Contains("CollectibleIcon(Clone) (7.96, 4.44) image=icon_weapon_pistol", o);
            // Pistol2: a second copy beyond quantitySameWeapon; Ammo2: the held ammo is at its MaximumStack though a slot
            // is free; Jammer: the weapon inventory is full after the EMP.
            o = Run.More("move Player -2.5 -3", "move Player -1 -3", "move Player 0.5 -3", "move Player 2 -3", "move Player 3.5 -3", "show WeaponInventory");
            Assert.DoesNotContain("PickedItem=Pistol2", o);
            Assert.DoesNotContain("PickedItem=Ammo2", o);
            Assert.Contains("PickedItem=Emp", o);
            Assert.DoesNotContain("PickedItem=Jammer", o);
            // The three slots now hold the pistol, ten rounds and the EMP.
            Assert.Contains("content=[weapon_pistol x1, ammo_pistol x10, weapon_emp x1]", o);
        }

        [Fact]
        public void WeaponPickupBackAfterTheRespawnGivesItsWeaponAgain()
        {
            // The EMP is picked, the player dies, and after the 2.1 s wait the same pickup gives a
            // second EMP; the dash is the empty third slot.
            var o = Run.Scene("pickups", "wait 0.02", "move Player 2 -3", "call Player Kill", "wait 2.1", "move Player 2 -3", "show WeaponInventory");
            Assert.Contains("[event] CorgiEngineEvent EventType=Respawn", o);
            Assert.Contains("content=[weapon_emp x1, weapon_emp x1, -]", o);
        }
    }
}
