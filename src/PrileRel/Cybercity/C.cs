/*
 * Shared string and number constants for animator parameters, Resources-style audio and prefab
 * paths, quest and item identifiers, layer and tag names, data-generation folders, localization
 * paths and tween timings. Because every member is const, each value that is built by
 * concatenation, such as AUDIO_PATH + "sfx_quest_activated", is joined at compile time and copied
 * into every caller. Elsewhere in the document, GameUtils relies on the kit prefixes and item kit
 * ids, LoadLevelAction on AUDIO_BUTTON_SELECT, and GameUtils on the GDELevelIds list named here.
 */
using UnityEngine;

namespace PrileRel.Cybercity
{
	// Constants

	public class C
	{
        // AiAgent state names
        public const string AI_STATE_IDLE = "Idle";

        // Animator Parameters
        public const string ANIMATOR_PARAMETER_GIVING_ITEM = "GivingItem";
        /// <summary>
        /// These strings must match Animator parameter names exactly, because Animator lookups by
        /// name are case-sensitive.
        /// </summary>
        public const string ANIMATOR_PARAMETER_SPEAKING = "Speaking";

		/// <summary>
		/// Every audio constant below is prefixed with this folder. The trailing slash lets a clip
		/// name be appended directly, so AUDIO_BUTTON_SELECT becomes "Audio/sfx_button_select".
		/// </summary>
		public const string AUDIO_PATH = "Audio/";
		/// <summary>
		/// The same prefix joined to a music track name; this is the only non-sfx entry in the
		/// audio group.
		/// </summary>
		public const string SOUNDTRACK_MENU_PATH = AUDIO_PATH + "tr0_obscured_menu";
        public const string AUDIO_QUEST_STARTS = AUDIO_PATH + "sfx_quest_activated";
        public const string AUDIO_QUEST_SUCCEEDS = AUDIO_PATH + "sfx_quest_completed";
        public const string AUDIO_DIALOGUE_STARTS = AUDIO_PATH + "sfx_quest_giver";
        public const string AUDIO_DRAG_STARTS = AUDIO_PATH + "sfx_inventory_pick";
        public const string AUDIO_DROP_OK = AUDIO_PATH + "sfx_inventory_drop_good";
        public const string AUDIO_DROP_KO = AUDIO_PATH + "sfx_inventory_drop_wrong";
        public const string AUDIO_WEAPON_SELECT = AUDIO_PATH + "sfx_weapon_select";
        public const string AUDIO_NOTIFY_CYBERBOOK = AUDIO_PATH + "sfx_notify_cyberbook";
        public const string AUDIO_NOTIFY_ARIANNA = AUDIO_PATH + "sfx_notify_arianna";
        public const string AUDIO_NOTIFY_FIRMWARE = AUDIO_PATH + "sfx_notify_firmware";
        public const string AUDIO_BUTTON_BACK = AUDIO_PATH + "sfx_button_back";
        public const string AUDIO_BUTTON_SELECT = AUDIO_PATH + "sfx_button_select";
        public const string AUDIO_DATA_ACCESS = AUDIO_PATH + "sfx_data_access";
        public const string AUDIO_NEW_LINE = AUDIO_PATH + "sfx_new_line";
        public const string AUDIO_POINTS_COUNTER = AUDIO_PATH + "sfx_point_counter";
        public const string AUDIO_STAR_COUNTER = AUDIO_PATH + "sfx_star_counter";
        public const string AUDIO_CERTIFICATE_UNLOCKED = AUDIO_PATH + "sfx_certificate";
        public const string AUDIO_ZONE_UNLOCKED = AUDIO_PATH + "sfx_zone_unlocked";
        public const string AUDIO_ZONE_HIGHLIGHT = AUDIO_PATH + "sfx_new_level_highlight";
        public const string AUDIO_KIT_BUY = AUDIO_PATH + "sfx_buy_kit";

        // Minigames audio
        public const string AUDIO_MINIGAME_SUCCES = AUDIO_PATH + "sfx_minigame_01_success";
        /// <summary>
        /// Success and fail are listed together with the first minigame's other sounds but carry no
        /// minigame number in their constant names.
        /// </summary>
        public const string AUDIO_MINIGAME_FAIL = AUDIO_PATH + "sfx_minigame_01_gameover";
        public const string AUDIO_MINIGAME1_TAP = AUDIO_PATH + "sfx_minigame_01_tap";
        public const string AUDIO_MINIGAME1_FALLING = AUDIO_PATH + "sfx_minigame_01_icons_falling_loop";
        public const string AUDIO_MINIGAME2_CIRCUIT_GO = AUDIO_PATH + "sfx_minigame_02_impulse_go";
        public const string AUDIO_MINIGAME2_CIRCUIT_LOOP = AUDIO_PATH + "sfx_minigame_02_impulse_loop";
        public const string AUDIO_MINIGAME2_TILE_ROTATE = AUDIO_PATH + "sfx_minigame_02_circuit_swap";
        public const string AUDIO_MINIGAME3_DEVICE_SELECT = AUDIO_PATH + "sfx_minigame_03_device_select";
        /// <summary>
        /// This constant reuses a clip whose file name does not follow the minigame naming pattern
        /// of the entries above it.
        /// </summary>
        public const string AUDIO_MINIGAME4_WRONG_PSWD = AUDIO_PATH + "sfx_rz_warning_banner";

		public const string GDE_DATA = "gde_data";

		/// <summary>
		/// Quest category names. These are exact strings and are case-sensitive when compared.
		/// </summary>
		public const string QUEST_CAT_STORYLINE = "Storyline";
		public const string QUEST_CAT_OPTIONAL = "Optional";
		public const string QUEST_CAT_TUTORIAL = "Tutorial";
		
		/// <summary>
		/// Quest objective types. "Tutorial" has the same value as QUEST_CAT_TUTORIAL, but the two
		/// belong to different groupings.
		/// </summary>
		public const string QUEST_OBJ_TUTORIAL = "Tutorial";
		public const string QUEST_OBJ_COLLECT = "Collect";
		public const string QUEST_OBJ_MINIGAME = "Minigame";
		public const string QUEST_OBJ_FIGHT = "Fight";
		public const string QUEST_OBJ_ACTION = "Action";
        public const string QUEST_OBJ_GOAL_PUZZLE = "Goal Puzzle";

		/// <summary>
		/// The value "Semi Auto" contains a space, so any comparison against it must keep the
		/// space.
		/// </summary>
		public const string ENEMY_ATTACK_SPEED_AUTO = "Auto";
		public const string ENEMY_ATTACK_SPEED_SEMI_AUTO = "Semi Auto";

		/// <summary>
		/// Short kit codes. GameUtils.GetKitGdeIdByLevel joins a code with KIT_LEVEL_PREFIX, so
		/// ("kd", 2) gives "kd_level_2". GetKitTypeByGdeId matches only the bare code, such as
		/// "kd", and not the joined form.
		/// </summary>
		public const string KIT_LEVEL_PREFIX = "level";
		public const string KIT_DEFENSE_PREFIX = "kd";
		public const string KIT_ATTACK_PREFIX = "ka";
		public const string KIT_TECH_PREFIX = "kt";
		public const string KIT_STAMINA_PREFIX = "ks";

		/// <summary>
		/// Item ids that GameUtils.GetKitTypeByScriptableId maps to kit types. CovertItemIdToGDEid
		/// turns "item_kit_tech" into "kt".
		/// </summary>
		public const string ITEM_KIT_DEFENSE = "item_kit_defense";
		public const string ITEM_KIT_ATTACK = "item_kit_attack";
		public const string ITEM_KIT_TECH = "item_kit_tech";
		public const string ITEM_KIT_STAMINA = "item_kit_stamina";

		/// <summary>
		/// Item type tags. They are plain lowercase strings, so callers must compare them with the
		/// same casing.
		/// </summary>
		public const string ITEM_TYPE_GENERIC = "generic";
		public const string ITEM_TYPE_PLATFORM = "platform";
		public const string ITEM_TYPE_KIT = "kit";
		public const string ITEM_TYPE_PASSKEY = "passkey";
        public const string ITEM_TYPE_CONNECTOR = "connector";

        /// <summary>
        /// Unity layer names. A lookup such as LayerMask.NameToLayer returns -1 for any name that
        /// is not defined in the project's layer settings.
        /// </summary>
        public const string LAYER_DEFAULT             = "Default";
		public const string LAYER_PLATFORMS           = "Platforms";
		public const string LAYER_PLAYER              = "Player";
		public const string LAYER_VOLUMES             = "Volumes";
		public const string LAYER_ONE_WAY_PLATFORMS   = "OneWayPlatforms";
		public const string LAYER_PROJECTILES         = "Projectiles";
		public const string LAYER_ENEMIES             = "Enemies";
		public const string LAYER_LADDERS             = "Ladders";
		public const string LAYER_PLAYER_PROJECTILES  = "PlayerProjectiles";
		public const string LAYER_MOVING_OBJECTS      = "MovingObjects";
		public const string LAYER_MOVING_PLATFORMS    = "MovingPlatforms";
		public const string LAYER_FOREGROUND          = "Foreground";
		public const string LAYER_MOVING_ONE_WAY_PLATFORMS      = "MovingOneWayPlatforms";
		public const string LAYER_NO_COLLISION        = "NoCollision";
		public const string LAYER_BACKGROUND          = "Background";
		public const string LAYER_FRIENDLIES          = "Friendlies";
		public const string LAYER_INVULNERABLE          = "Invulnerable";
		public const string LAYER_PLATFORMS_PLAYER_ONLY = "PlatformsPlayerOnly";

        /// <summary>
        /// A GameObject name. A name-based search such as Transform.Find matches it exactly.
        /// </summary>
        public const string NAME_LIGHT_CONE = "Light_Cone";

        /// <summary>
        /// The path has no "Audio/"-style shared prefix; it is a complete relative path by itself.
        /// </summary>
        public const string PREFAB_ITEM_PICKER_PARTICLES = "Items/CCItemPickerParticles";


        #region GDE
        /// <summary>
        /// The leading slash suggests this is meant to be appended to a root path rather than used
        /// alone.
        /// </summary>
        public const string GENERATED_APP_FOLDER = "/Cybercity/Scripts/Generated/";
		public const string ASSETS_FOLDER    = "Assets";
		/// <summary>
		/// Names of the generated id classes. GDELevelIds is the one whose List GameUtils scans to
		/// find and order levels.
		/// </summary>
		public const string GDE_QUEST_IDS  = "GDEQuestIds";
		public const string GDE_LEVEL_IDS  = "GDELevelIds";
		public const string GDE_CYBERBOOK_TERM_IDS  = "GDECyberbookTermIds";
		public const string GDE_ENEMY_IDS  = "GDEEnemyIds";
		public const string GDE_ALLY_IDS  = "GDEAllyIds";
		public const string GDE_DIALOGUE_IDS  = "GDEDialogueIds";
		public const string GDE_WEAPON_IDS  = "GDEWeaponIds";
		public const string GDE_ITEM_IDS  = "GDEItemIds";
        public const string GDE_KIT_STAMINA_IDS = "GDEKitStaminaIds";
        public const string GDE_KIT_ATTACK_IDS = "GDEKitAttackIds";
        public const string GDE_KIT_DEFENSE_IDS = "GDEKitDefenseIds";
        public const string GDE_KIT_TECH_IDS = "GDEKitTechIds";
        public const string GDE_FIRMWARE_IDS = "GDEFirmwareIds";
        public const string GDE_BOSS_IDS = "GDEBossIds";
		#endregion

		#region GDE Localization
		/// <summary>
		/// Localization folder prefixes, each ending in a slash so that an id can be appended. The
		/// suffixes below include their leading dot.
		/// </summary>
		public const string LOC_GENERIC_PATH  = "Generic/";
		public const string LOC_QUESTS_PATH  = "Quests/";
		public const string LOC_ENEMIES_PATH  = "Enemies/";
        public const string LOC_BOSSES_PATH  = "Bosses/";
        public const string LOC_ALLIES_PATH  = "Allies/";
		public const string LOC_CYBERBOOK_TERMS_PATH  = "CyberbookTerms/";
		public const string LOC_FIRMWARE_PATH = "Firmware/";
		public const string LOC_ITEMS_PATH  = "Items/";
		public const string LOC_LEVELS_PATH  = "Levels/";
		public const string LOC_WEAPONS_PATH  = "Weapons/";
		public const string LOC_RULES_PATH  = "Rules/";
		public const string LOC_TITLE_SUFFIX  = ".title";
		public const string LOC_DESCR_SUFFIX  = ".descr";

		/// <summary>
		/// A folder prefix for dialogue assets, kept separate from the localization paths even
		/// though it sits in the same region.
		/// </summary>
		public const string INK_DIALOGUES_PATH  = "Dialogues/";
		#endregion

		/// <summary>
		/// PLAYER_M_NAME and PLAYER_F_NAME double as prefab file names in PLAYER_M_PREFAB_PATH and
		/// PLAYER_F_PREFAB_PATH, so renaming one moves the prefab path with it.
		/// </summary>
		public const string PLAYER_M_NAME = "Tes";
		public const string PLAYER_F_NAME = "Diana";
		/// <summary>
		/// Single-letter codes that select between the two player variants.
		/// </summary>
		public const string PLAYER_SEX_M = "m";
		public const string PLAYER_SEX_F = "f";
		public const string PLAYER_DIALOGUE_ID = "main";

		public const string PLAYER_PREFAB_PATH  = "PlayerPrefabs/";
		/// <summary>
		/// "PlayerPrefabs/" + "Tes" gives "PlayerPrefabs/Tes"; the female path resolves the same
		/// way to "PlayerPrefabs/Diana".
		/// </summary>
		public const string PLAYER_M_PREFAB_PATH  = PLAYER_PREFAB_PATH + PLAYER_M_NAME;
		public const string PLAYER_F_PREFAB_PATH  = PLAYER_PREFAB_PATH + PLAYER_F_NAME;

		/// <summary>
		/// A folder only. A weapon prefab name must be appended to it.
		/// </summary>
		public const string PLAYER_WEAPONS_PREFAB_PATH  = "PlayerWeaponPrefabs/";

		/// <summary>
		/// This is a GameObject name, unlike the TAG_ constants below, which must exist in the
		/// project's tag list. TAG_PLAYER shares its value "Player" with LAYER_PLAYER, but tags and
		/// layers are separate namespaces.
		/// </summary>
		public const string GO_CAMERA_TARGET  = "Camera Target";
        public const string TAG_PLAYER = "Player";
        public const string TAG_CAMERA_MAIN_BOUNDARY = "CameraMainBoundary";
        public const string TAG_BOSS_ENVIRONMENT = "BossEnvironment";

		#region DOTween
        // drop fail
        public const float TWEEN_DROP_FAIL_DURATION = 0.2f;

        // enemy battle hud fade in
        public const float TWEEN_ENEMY_FADEIN_DELAY = 0.4f;
        /// <summary>
        /// DOTween durations and delays are in seconds, so the enemy HUD waits 0.4 s and then fades
        /// for 0.8 s.
        /// </summary>
        public const float TWEEN_ENEMY_FADEIN_DURATION = 0.8f;

        //ITEM PICKER
        /*move on y*/
        public const float TWEEN_PICKER_UP_DOWN_MOVE_Y = 0.4f;
        /// <summary>
        /// The picker bobs 0.4 world units on y, with each move lasting 1 s.
        /// </summary>
        public const float TWEEN_PICKER_UP_DOWN_DURATION = 1f;



        #endregion
    }

}
