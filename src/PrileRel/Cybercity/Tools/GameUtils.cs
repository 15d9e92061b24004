/*
 * Static helpers for level-name parsing, camera visibility and kit id conversion. Level names
 * follow a "Z<zone>Q<number>" pattern, such as "Z2Q3". The parsing helpers upper-case their input
 * and split on 'Z' and then 'Q', while the lookup helpers search GDELevelIds.List in its stored
 * order. The kit helpers translate between the item ids, the short kit codes defined in C, and the
 * CCKitType enum, and they fall back to None or an empty string for unknown input.
 */
using System.Collections.Generic;
using System.Linq;
using PrileRel.Cybercity.Events;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace PrileRel.Cybercity.Tools
{
    public class GameUtils
    {
        /// <summary>
        /// Requires Camera.main to exist. Only x and y are tested, each against the open range 0 to
        /// 1, and depth is ignored, so a point exactly on the edge counts as not visible.
        /// </summary>
        public static bool IsElementVisibleByCamera(Transform t)
        {
            var viewPos = Camera.main.WorldToViewportPoint(t.position);
            return viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1;
        }

        public static string GetZoneFromLevelName(string levelName)
        {
            // Tracing "z2q3": upper-cased it becomes "Z2Q3", splitting on 'Z' gives ["", "2Q3"],
            // and splitting the second part on 'Q' gives ["2", "3"], so the zone is "2". Names
            // without both letters return "1".
            levelName = levelName.ToUpper();
            if (levelName.Contains("Z") && levelName.Contains("Q"))
            {
                var names = levelName.Split('Z')[1].Split('Q');
                //names[0] is the zone
                return names[0];
            }
            return "1";
        }

        public static string GetDistrictFormLevelName(string levelName)
        {
            // Uses the same split as the zone helper but returns the part after 'Q', so "Z2Q3"
            // gives "3".
            levelName = levelName.ToUpper();
            if (levelName.Contains("Z") && levelName.Contains("Q"))
            {
                var names = levelName.Split('Z')[1].Split('Q');
                //names[0] is the zone
                return names[1];
            }
            return "1";
        }

        public static string GetNextLevelToPlay(string currentLevelName, string levelToLoadIfFail = null)
        {
            // "Z2Q3" becomes "Z2Q4" and is returned only if CheckIfLevelExist finds it. int.Parse
            // needs digits only after the Q, so a name like "Z2Q3B" throws FormatException.
            currentLevelName = currentLevelName.ToUpper();
            if (currentLevelName.Contains("Z") && currentLevelName.Contains("Q"))
            {
                var names = currentLevelName.Split('Z')[1].Split('Q');
                //names[0] is the zone
                string nextLevel = "Z" + names[0] + "Q" + (int.Parse(names[1]) + 1);
                if (CheckIfLevelExist(nextLevel))
                {
                    return nextLevel;
                }
            }


            // Reached when the name does not fit the pattern or the next level is missing. It
            // returns the caller's fallback, or an empty string when no fallback was passed.
            if (levelToLoadIfFail != null)
            {
                return levelToLoadIfFail;
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetLastLevelByZone(string zoneID)
        {
            zoneID = zoneID.ToUpper();
            string lastLevelID = string.Empty;
            // Keeps overwriting on each match, so the result is the last matching id in list
            // order. Zone "1" searches for "Z1Q", which a level in zone "11" does not contain.
            foreach (string levelID in GDELevelIds.List)
            {
                //se il levelID ha la Z e contiene il Zone ID passato, seguito dalla Q
                if (levelID.Contains("Z" + zoneID + "Q"))
                {
                    lastLevelID = levelID;
                }
            }
            return lastLevelID;
        }

        public static string GetFirstLevelByZone(string zoneID)
        {
            zoneID = zoneID.ToUpper();
            string firstLevelID = string.Empty;
            // Returns on the first match in list order, or an empty string when no id in the list
            // contains "Z<zone>Q".
            foreach (string levelID in GDELevelIds.List)
            {
                //se il levelID ha la Z e contiene il Zone ID passato, seguito dalla Q
                if (levelID.Contains("Z" + zoneID + "Q"))
                {
                    firstLevelID = levelID;
                    return firstLevelID;
                }
            }
            return firstLevelID;
        }

        public static bool CheckIfLevelExist(string levelName)
        {
            levelName = levelName.ToUpper();
            // se il nome contiene la Z e contiene la Q
            if (levelName.Contains("Z") && levelName.Contains("Q"))
            {
                // The check is a substring test, so "Z1Q1" also counts as existing when only
                // "Z1Q10" is in the list.
                List<string> _listOfLevels = GDELevelIds.List.Where(x => x.Contains(levelName)).ToList();
                if (_listOfLevels.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// controlla se il livello passato e' l'ultimo del gioco
        /// </summary>
        /// <param name="levelName"></param>
        /// <returns></returns>
        public static bool CheckIfEndOfGame(string levelName)
        {
            levelName = levelName.ToUpper();
            // The comparison is exact and case-sensitive against the last list entry, so it can
            // only match if that entry is upper-case. Enumerable.Last throws on an empty list.
            if (levelName.Equals(GDELevelIds.List.Last()))
            {
                return true;
            }
            return false;
        }

        public static CCKitType GetKitTypeByScriptableId(string scriptableKitId)
        {
            // Maps the full item ids to kit types. Any other string, including a short code like
            // "kt", gives None.
            switch (scriptableKitId)
            {
                case C.ITEM_KIT_TECH:
                    return CCKitType.Tech;

                case C.ITEM_KIT_ATTACK:
                    return CCKitType.Attack;

                case C.ITEM_KIT_DEFENSE:
                    return CCKitType.Defense;

                case C.ITEM_KIT_STAMINA:
                    return CCKitType.Stamina;

                default:
                    return CCKitType.None;
            }
        }

        public static CCKitType GetKitTypeByGdeId(string gdeKitId)
        {
            // Matches only the bare short codes. A level-qualified id such as "kd_level_2" gives
            // None.
            switch (gdeKitId)
            {
                case C.KIT_TECH_PREFIX:
                    return CCKitType.Tech;

                case C.KIT_ATTACK_PREFIX:
                    return CCKitType.Attack;

                case C.KIT_DEFENSE_PREFIX:
                    return CCKitType.Defense;

                case C.KIT_STAMINA_PREFIX:
                    return CCKitType.Stamina;

                default:
                    return CCKitType.None;
            }
        }

        public static string GetKitIdFromType(CCKitType kitType)
        {
            // The inverse of GetKitTypeByGdeId. None gives an empty string.
            switch (kitType)
            {
                case CCKitType.Attack:
                    return C.KIT_ATTACK_PREFIX;

                case CCKitType.Defense:
                    return C.KIT_DEFENSE_PREFIX;

                case CCKitType.Stamina:
                    return C.KIT_STAMINA_PREFIX;

                case CCKitType.Tech:
                    return C.KIT_TECH_PREFIX;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converte l'item id in gde id
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        public static string CovertItemIdToGDEid(string itemID)
        {
            // Chains the two mappings: "item_kit_attack" becomes Attack, which becomes "ka". An
            // unknown id gives None and then an empty string.
            return GetKitIdFromType(GetKitTypeByScriptableId(itemID));
        }

        public static string GetKitGdeIdByLevel(string kitId, int level)
        {
            // Joins the kit code, the level prefix and the number: ("kd", 2) gives "kd_level_2".
            return string.Format("{0}_{1}_{2}", kitId, C.KIT_LEVEL_PREFIX, level);
        }
    }
}
