/*
 * Holds gde_data keys as string constants, grouped by schema. Each constant's value is the bare
 * key, and its name puts the schema in front, as Levels_Z1Q1 = "Z1Q1". The GDE*Data constructors
 * take these values and pass them with their own SchemaName, so a constant should go to the class
 * of the schema its prefix names. Because these are const, each use is copied into the calling
 * code at compile time, so a changed value reaches a caller only when that caller is rebuilt.
 */
namespace GameDataEditor
{
    /// <summary>
    /// The keys of gde_data, as "<schema>_<key>" constants.
    /// </summary>
    public static class GDEItemKeys
    {
        /// <summary>
        /// Level keys follow Z&lt;zone&gt;Q&lt;number&gt;: zone 1 runs Q1 to Q4, zone 2 Q1 to Q5,
        /// and zones 3 and 4 Q1 to Q3. GDELevelsData reads no fields, so a lookup with one of these
        /// keys only checks that the key exists.
        /// </summary>
        public const string Levels_Z1Q1 = "Z1Q1";
        public const string Levels_Z1Q2 = "Z1Q2";
        public const string Levels_Z1Q3 = "Z1Q3";
        public const string Levels_Z1Q4 = "Z1Q4";
        public const string Levels_Z2Q1 = "Z2Q1";
        public const string Levels_Z2Q2 = "Z2Q2";
        public const string Levels_Z2Q3 = "Z2Q3";
        public const string Levels_Z2Q4 = "Z2Q4";
        public const string Levels_Z2Q5 = "Z2Q5";
        public const string Levels_Z3Q1 = "Z3Q1";
        public const string Levels_Z3Q2 = "Z3Q2";
        public const string Levels_Z3Q3 = "Z3Q3";
        public const string Levels_Z4Q1 = "Z4Q1";
        public const string Levels_Z4Q2 = "Z4Q2";
        public const string Levels_Z4Q3 = "Z4Q3";

        /// <summary>
        /// Quest keys are "Que" plus a level key plus a two-digit index, as QueZ1Q1_02 for index 02
        /// of Z1Q1. Nine of the fifteen level keys have quests among these constants, and only
        /// Z1Q1, Z1Q2 and Z1Q3 have an index 02. GDEQuestsData reads a category and an objective
        /// string from each.
        /// </summary>
        public const string Quests_QueZ1Q1_01 = "QueZ1Q1_01";
        public const string Quests_QueZ1Q1_02 = "QueZ1Q1_02";
        public const string Quests_QueZ1Q2_01 = "QueZ1Q2_01";
        public const string Quests_QueZ1Q2_02 = "QueZ1Q2_02";
        public const string Quests_QueZ1Q3_01 = "QueZ1Q3_01";
        public const string Quests_QueZ1Q3_02 = "QueZ1Q3_02";
        public const string Quests_QueZ1Q4_01 = "QueZ1Q4_01";
        public const string Quests_QueZ2Q1_01 = "QueZ2Q1_01";
        public const string Quests_QueZ2Q2_01 = "QueZ2Q2_01";
        public const string Quests_QueZ3Q1_01 = "QueZ3Q1_01";
        public const string Quests_QueZ3Q3_01 = "QueZ3Q3_01";
        public const string Quests_QueZ4Q1_01 = "QueZ4Q1_01";

        /// <summary>
        /// Six enemy keys. GDEEnemiesData reads speeds, hit points, armor, melee damage, detection
        /// and attack ranges from each. Whether an enemy is a robot comes only from its isRobot
        /// field, so a key's robot_ prefix says nothing about that flag.
        /// </summary>
        public const string Enemies_robot_guard = "robot_guard";
        public const string Enemies_robot_drone = "robot_drone";
        public const string Enemies_spambot = "spambot";
        public const string Enemies_thug = "thug";
        public const string Enemies_cracker = "cracker";
        public const string Enemies_robot_sentry = "robot_sentry";

        /// <summary>
        /// Ally keys mix named keys with z&lt;zone&gt;_npc&lt;n&gt; keys: zone 1 has three, zone 2
        /// four, zone 3 five and zone 4 six, and one named key comes just before each zone's run.
        /// GDEAlliesData reads no fields, so these keys are only looked up.
        /// </summary>
        public const string Allies_ej = "ej";
        public const string Allies_z1_npc1 = "z1_npc1";
        public const string Allies_z1_npc2 = "z1_npc2";
        public const string Allies_z1_npc3 = "z1_npc3";
        public const string Allies_leonardo = "leonardo";
        public const string Allies_z2_npc1 = "z2_npc1";
        public const string Allies_z2_npc2 = "z2_npc2";
        public const string Allies_z2_npc3 = "z2_npc3";
        public const string Allies_z2_npc4 = "z2_npc4";
        public const string Allies_mrbrightside = "mrbrightside";
        public const string Allies_z3_npc1 = "z3_npc1";
        public const string Allies_z3_npc2 = "z3_npc2";
        public const string Allies_z3_npc3 = "z3_npc3";
        public const string Allies_z3_npc4 = "z3_npc4";
        public const string Allies_z3_npc5 = "z3_npc5";
        public const string Allies_lina = "lina";
        public const string Allies_z4_npc1 = "z4_npc1";
        public const string Allies_z4_npc2 = "z4_npc2";
        public const string Allies_z4_npc3 = "z4_npc3";
        public const string Allies_z4_npc4 = "z4_npc4";
        public const string Allies_z4_npc5 = "z4_npc5";
        public const string Allies_z4_npc6 = "z4_npc6";

        /// <summary>
        /// Boss keys. GDEBossesData reads walkSpeed, hitPoints, armor and detectBothDirections from
        /// each, which is fewer fields than the enemy schema and has no ranges or damage. asterio
        /// and asterio_big are separate keys, so each one is read on its own.
        /// </summary>
        public const string Bosses_rockyzoom = "rockyzoom";
        public const string Bosses_mrspam = "mrspam";
        public const string Bosses_ladyransom = "ladyransom";
        public const string Bosses_asterio = "asterio";
        public const string Bosses_asterio_big = "asterio_big";

        /// <summary>
        /// Weapon keys. GDEWeaponsData reads two floats from each: robotDmgMultiplier and
        /// humanDmgMultiplier.
        /// </summary>
        public const string Weapons_weapon_pistol = "weapon_pistol";
        public const string Weapons_weapon_emp = "weapon_emp";
        public const string Weapons_weapon_jammer = "weapon_jammer";

        /// <summary>
        /// These values are also the ItemIDs that the save scene gives its items. The four kit keys
        /// go to the kit inventory, and the passkey_blue, connector_usb and generic_note keys go to
        /// the backpack. GDEItemsData reads only a type string.
        /// </summary>
        public const string Items_item_kit_attack = "item_kit_attack";
        public const string Items_item_kit_defense = "item_kit_defense";
        public const string Items_item_kit_stamina = "item_kit_stamina";
        public const string Items_item_kit_tech = "item_kit_tech";
        public const string Items_item_connector_usb = "item_connector_usb";
        /// <summary>
        /// item_connector_lan, item_passkey_red and item_platform_bridge are not registered by the
        /// save scene.
        /// </summary>
        public const string Items_item_connector_lan = "item_connector_lan";
        public const string Items_item_passkey_blue = "item_passkey_blue";
        public const string Items_item_passkey_red = "item_passkey_red";
        public const string Items_item_platform_bridge = "item_platform_bridge";
        public const string Items_item_generic_note = "item_generic_note";

        /// <summary>
        /// Dialogue keys are "Dia" plus a level key plus an index, as DiaZ1Q1_02. DiaCutsceneIntro
        /// is the exception and names no level. GDEDialoguesData reads no fields from them.
        /// </summary>
        public const string Dialogues_DiaZ1Q1_01 = "DiaZ1Q1_01";
        public const string Dialogues_DiaZ1Q1_02 = "DiaZ1Q1_02";
        public const string Dialogues_DiaZ1Q3_01 = "DiaZ1Q3_01";
        public const string Dialogues_DiaCutsceneIntro = "DiaCutsceneIntro";

        /// <summary>
        /// Term keys run from Term01 to Term77 with no gaps and two-digit numbers, so "Term" +
        /// n.ToString("D2") gives the key, e.g. n = 7 gives "Term07". From Term100 on, the width
        /// would no longer be two digits.
        /// </summary>
        public const string CyberbookTerms_Term01 = "Term01";
        public const string CyberbookTerms_Term02 = "Term02";
        public const string CyberbookTerms_Term03 = "Term03";
        public const string CyberbookTerms_Term04 = "Term04";
        public const string CyberbookTerms_Term05 = "Term05";
        public const string CyberbookTerms_Term06 = "Term06";
        public const string CyberbookTerms_Term07 = "Term07";
        public const string CyberbookTerms_Term08 = "Term08";
        public const string CyberbookTerms_Term09 = "Term09";
        public const string CyberbookTerms_Term10 = "Term10";
        public const string CyberbookTerms_Term11 = "Term11";
        public const string CyberbookTerms_Term12 = "Term12";
        public const string CyberbookTerms_Term13 = "Term13";
        public const string CyberbookTerms_Term14 = "Term14";
        public const string CyberbookTerms_Term15 = "Term15";
        public const string CyberbookTerms_Term16 = "Term16";
        public const string CyberbookTerms_Term17 = "Term17";
        public const string CyberbookTerms_Term18 = "Term18";
        public const string CyberbookTerms_Term19 = "Term19";
        public const string CyberbookTerms_Term20 = "Term20";
        public const string CyberbookTerms_Term21 = "Term21";
        public const string CyberbookTerms_Term22 = "Term22";
        public const string CyberbookTerms_Term23 = "Term23";
        public const string CyberbookTerms_Term24 = "Term24";
        public const string CyberbookTerms_Term25 = "Term25";
        public const string CyberbookTerms_Term26 = "Term26";
        public const string CyberbookTerms_Term27 = "Term27";
        public const string CyberbookTerms_Term28 = "Term28";
        public const string CyberbookTerms_Term29 = "Term29";
        public const string CyberbookTerms_Term30 = "Term30";
        public const string CyberbookTerms_Term31 = "Term31";
        public const string CyberbookTerms_Term32 = "Term32";
        public const string CyberbookTerms_Term33 = "Term33";
        public const string CyberbookTerms_Term34 = "Term34";
        public const string CyberbookTerms_Term35 = "Term35";
        public const string CyberbookTerms_Term36 = "Term36";
        public const string CyberbookTerms_Term37 = "Term37";
        public const string CyberbookTerms_Term38 = "Term38";
        public const string CyberbookTerms_Term39 = "Term39";
        public const string CyberbookTerms_Term40 = "Term40";
        public const string CyberbookTerms_Term41 = "Term41";
        public const string CyberbookTerms_Term42 = "Term42";
        public const string CyberbookTerms_Term43 = "Term43";
        public const string CyberbookTerms_Term44 = "Term44";
        public const string CyberbookTerms_Term45 = "Term45";
        public const string CyberbookTerms_Term46 = "Term46";
        public const string CyberbookTerms_Term47 = "Term47";
        public const string CyberbookTerms_Term48 = "Term48";
        public const string CyberbookTerms_Term49 = "Term49";
        public const string CyberbookTerms_Term50 = "Term50";
        public const string CyberbookTerms_Term51 = "Term51";
        public const string CyberbookTerms_Term52 = "Term52";
        public const string CyberbookTerms_Term53 = "Term53";
        public const string CyberbookTerms_Term54 = "Term54";
        public const string CyberbookTerms_Term55 = "Term55";
        public const string CyberbookTerms_Term56 = "Term56";
        public const string CyberbookTerms_Term57 = "Term57";
        public const string CyberbookTerms_Term58 = "Term58";
        public const string CyberbookTerms_Term59 = "Term59";
        public const string CyberbookTerms_Term60 = "Term60";
        public const string CyberbookTerms_Term61 = "Term61";
        public const string CyberbookTerms_Term62 = "Term62";
        public const string CyberbookTerms_Term63 = "Term63";
        public const string CyberbookTerms_Term64 = "Term64";
        public const string CyberbookTerms_Term65 = "Term65";
        public const string CyberbookTerms_Term66 = "Term66";
        public const string CyberbookTerms_Term67 = "Term67";
        public const string CyberbookTerms_Term68 = "Term68";
        public const string CyberbookTerms_Term69 = "Term69";
        public const string CyberbookTerms_Term70 = "Term70";
        public const string CyberbookTerms_Term71 = "Term71";
        public const string CyberbookTerms_Term72 = "Term72";
        public const string CyberbookTerms_Term73 = "Term73";
        public const string CyberbookTerms_Term74 = "Term74";
        public const string CyberbookTerms_Term75 = "Term75";
        public const string CyberbookTerms_Term76 = "Term76";
        public const string CyberbookTerms_Term77 = "Term77";

        /// <summary>
        /// Firmware keys run from Firmware01 to Firmware05 with two-digit numbers. GDEFirmwareData
        /// reads no fields.
        /// </summary>
        public const string Firmware_Firmware01 = "Firmware01";
        public const string Firmware_Firmware02 = "Firmware02";
        public const string Firmware_Firmware03 = "Firmware03";
        public const string Firmware_Firmware04 = "Firmware04";
        public const string Firmware_Firmware05 = "Firmware05";

        /// <summary>
        /// Each kit schema has eight level keys, &lt;prefix&gt;_level_1 to &lt;prefix&gt;_level_8,
        /// with one-digit numbers. The prefix is ka for attack, kd for defense, ks for stamina and
        /// kt for tech. GDEKitAttackData reads an integer costUpgrade and a float duration for each
        /// level.
        /// </summary>
        public const string KitAttack_ka_level_1 = "ka_level_1";
        public const string KitAttack_ka_level_2 = "ka_level_2";
        public const string KitAttack_ka_level_3 = "ka_level_3";
        public const string KitAttack_ka_level_4 = "ka_level_4";
        public const string KitAttack_ka_level_5 = "ka_level_5";
        public const string KitAttack_ka_level_6 = "ka_level_6";
        public const string KitAttack_ka_level_7 = "ka_level_7";
        public const string KitAttack_ka_level_8 = "ka_level_8";

        /// <summary>
        /// The same eight-level pattern with prefix kd, read by GDEKitDefenseData into costUpgrade
        /// and duration.
        /// </summary>
        public const string KitDefense_kd_level_1 = "kd_level_1";
        public const string KitDefense_kd_level_2 = "kd_level_2";
        public const string KitDefense_kd_level_3 = "kd_level_3";
        public const string KitDefense_kd_level_4 = "kd_level_4";
        public const string KitDefense_kd_level_5 = "kd_level_5";
        public const string KitDefense_kd_level_6 = "kd_level_6";
        public const string KitDefense_kd_level_7 = "kd_level_7";
        public const string KitDefense_kd_level_8 = "kd_level_8";

        /// <summary>
        /// The same eight-level pattern with prefix ks, read by GDEKitStaminaData into costUpgrade
        /// and duration.
        /// </summary>
        public const string KitStamina_ks_level_1 = "ks_level_1";
        public const string KitStamina_ks_level_2 = "ks_level_2";
        public const string KitStamina_ks_level_3 = "ks_level_3";
        public const string KitStamina_ks_level_4 = "ks_level_4";
        public const string KitStamina_ks_level_5 = "ks_level_5";
        public const string KitStamina_ks_level_6 = "ks_level_6";
        public const string KitStamina_ks_level_7 = "ks_level_7";
        public const string KitStamina_ks_level_8 = "ks_level_8";

        /// <summary>
        /// The same eight-level pattern with prefix kt, read by GDEKitTechData into costUpgrade and
        /// duration.
        /// </summary>
        public const string KitTech_kt_level_1 = "kt_level_1";
        public const string KitTech_kt_level_2 = "kt_level_2";
        public const string KitTech_kt_level_3 = "kt_level_3";
        public const string KitTech_kt_level_4 = "kt_level_4";
        public const string KitTech_kt_level_5 = "kt_level_5";
        public const string KitTech_kt_level_6 = "kt_level_6";
        public const string KitTech_kt_level_7 = "kt_level_7";
        public const string KitTech_kt_level_8 = "kt_level_8";
    }
}
