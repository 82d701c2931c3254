/*
 * Builds localized, coloured log lines for the local character's shots, for incoming hits, for
 * rewards, mail counts and server RPC errors. Any formatter that calls LoadResources triggers the
 * first load, which fetches every template from NRes strings and caches them in fields. The RPC
 * error table is filled in that same pass. Templates are filled with string.Format. Fixed messages
 * are wrapped through the Color extension together with a colour name.
 */
using Common;
using Game.Space;
using Nebula.Client;
using Nebula.Mmo;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Nebula.Unity
{
    public class LogMessageFormatter
    {
        /// <summary>
        /// Guards LoadResources so the NRes lookups run once per formatter instance.
        /// </summary>
        private bool mResLoaded;

        private string mStrResShotNotAllowed;

        private string mStrResShotMissed;

        private string mStrLogCrit;

        private string mStrLogHit;

        private string mStrTargHitNotAllow;

        private string mStrDamageToYou;

        private string mStrNormDamageToYou;

        private string mStrReceiveCredits;

        private string mStrReceiveExp;

        private string mStrErrTooFar;

        private string mStrErrObjNotFound;

        private string mStrErrUnknown;

        private string mStrErrInCombat;

        private string mStrLowInventorySpace;

        private string mStrNewMailMessageCount;

        private string mStrPvpPointsReceived;

        private string mStrLowEnergy;

        /// <summary>
        /// Error code to localized message table, filled by LoadResources and read only through
        /// GetError.
        /// </summary>
        private Dictionary<RPCErrorCode, string> mErrors = new Dictionary<RPCErrorCode, string>();

        private void LoadResources()
        {
            if (!mResLoaded)
            {
                // Set before the lookups, so later calls skip loading even if one of the Get calls
                // below throws.
                mResLoaded = true;
                mStrResShotNotAllowed = Singleton<NRes>.Get.strings.Get("shot_not_allowed");
                mStrResShotMissed = Singleton<NRes>.Get.strings.Get("shot_missed");
                mStrLogCrit = Singleton<NRes>.Get.strings.Get("log_crit");
                mStrLogHit = Singleton<NRes>.Get.strings.Get("log_hit");
                mStrTargHitNotAllow = Singleton<NRes>.Get.strings.Get("targ_hit_not_allow");
                mStrDamageToYou = Singleton<NRes>.Get.strings.Get("damage_to_you");
                mStrNormDamageToYou = Singleton<NRes>.Get.strings.Get("targ_dmg");
                mStrReceiveCredits = Singleton<NRes>.Get.strings.Get("receive_credits");
                mStrReceiveExp = Singleton<NRes>.Get.strings.Get("receive_exp");
                mStrErrTooFar = Singleton<NRes>.Get.strings.Get("err_too_far");
                mStrErrObjNotFound = Singleton<NRes>.Get.strings.Get("err_obj_not_found");
                mStrErrUnknown = Singleton<NRes>.Get.strings.Get("err_unknown");
                mStrErrInCombat = Singleton<NRes>.Get.strings.Get("err_in_combat");
                mStrLowInventorySpace = Singleton<NRes>.Get.strings.Get("low_inventory_space");
                mStrNewMailMessageCount = Singleton<NRes>.Get.strings.Get("new_mail_message");
                mStrPvpPointsReceived = Singleton<NRes>.Get.strings.Get("pvp_points_received");
                mStrLowEnergy = Singleton<NRes>.Get.strings.Get("s_low_energy");
                // Add throws on a duplicate key. Clearing first means the table is rebuilt from
                // empty, and each code below must appear only once.
                mErrors.Clear();
                mErrors.Add(RPCErrorCode.INVALID_RACE, Singleton<NRes>.Get.strings.Get("invalid_race"));
                mErrors.Add(RPCErrorCode.ALREADY_EXISTS, Singleton<NRes>.Get.strings.Get("already_exists"));
                mErrors.Add(RPCErrorCode.POINT_NEAR_TO_CENTER, Singleton<NRes>.Get.strings.Get("very_close_to_spawn_point"));
                mErrors.Add(RPCErrorCode.INVALID_WORLDRACE, Singleton<NRes>.Get.strings.Get("invalid_world_race"));
                mErrors.Add(RPCErrorCode.NEED_CONSTRUCT_OUTPOST_BEFORE, Singleton<NRes>.Get.strings.Get("need_construct_outpost_before"));
                mErrors.Add(RPCErrorCode.MAX_OUPOST_FORTIFICATIONS_REACHED, Singleton<NRes>.Get.strings.Get("max_count_of_fortifications_reached"));
                mErrors.Add(RPCErrorCode.POINT_NEAR_TO_OTHER_SYSTEM_CONSTRUCTION, Singleton<NRes>.Get.strings.Get("very_close_to_other_system_cons"));
                mErrors.Add(RPCErrorCode.MAX_COUNT_TURRETS_REACHED, Singleton<NRes>.Get.strings.Get("turret_count_limit_reached"));
                mErrors.Add(RPCErrorCode.NEED_MORE_FORTIFICATIONS, Singleton<NRes>.Get.strings.Get("need_more_fortifications"));
                mErrors.Add(RPCErrorCode.FORTIFICATION_DEPENDS_OUTPOST_FAIL, Singleton<NRes>.Get.strings.Get("outpost_not_found"));
                mErrors.Add(RPCErrorCode.KEY_LEVEL_IN_NOT_RANGE, Singleton<NRes>.Get.strings.Get("level_in_not_range"));
                mErrors.Add(RPCErrorCode.FORTIFICATION_NOT_FOUND, Singleton<NRes>.Get.strings.Get("fortification_not_found"));
                mErrors.Add(RPCErrorCode.TARGET_BEACON_SLOTS_IS_FULL, Singleton<NRes>.Get.strings.Get("max_count_of_beacons"));
                mErrors.Add(RPCErrorCode.PLANET_NOT_FOUND, Singleton<NRes>.Get.strings.Get("planet_not_founded"));
                mErrors.Add(RPCErrorCode.SLOT_NOT_FREE, Singleton<NRes>.Get.strings.Get("slot_not_free"));
                mErrors.Add(RPCErrorCode.ACCESS_DENIED, Singleton<NRes>.Get.strings.Get("access_denied"));
                mErrors.Add(RPCErrorCode.MAX_TIER_REACHED, Singleton<NRes>.Get.strings.Get("max_tier_reached"));
                mErrors.Add(RPCErrorCode.DONT_ENOUGH_ITEMS, Singleton<NRes>.Get.strings.Get("dont_enough_items"));
                mErrors.Add(RPCErrorCode.LEARNING_ALREADY_STARTED, Singleton<NRes>.Get.strings.Get("learning_already_started"));
                mErrors.Add(RPCErrorCode.LOW_PVP_EXP_FOR_PERFORM_COMMAND, Singleton<NRes>.Get.strings.Get("low_pvp_points"));
            }
        }

        /// <summary>
        /// Gives the coloured table message for the code, red unless another colour is passed. A
        /// code absent from mErrors yields an empty string rather than throwing.
        /// </summary>
        private string GetError(RPCErrorCode code, string color = "red")
        {
            if (mErrors.ContainsKey(code))
            {
                return mErrors[code].Color(color);
            }
            return string.Empty;
        }

        /// <summary>
        /// Line for a shot fired by the local character, whose name comes from
        /// SelectCharacterGame.characterName. Checks run in order: not allowed, then missed, then
        /// critical, then normal hit. So a shot that is both not allowed and critical reports "not
        /// allowed".
        /// </summary>
        public string FormatSource(FireShotEventInfo shot)
        {
            LoadResources();
            if (!shot.isHitAllowed)
            {
                return Nebula.Mmo.Games.SelectCharacterGame.characterName.Color("cyan") + ": " + mStrResShotNotAllowed.Color("silver");
            }
            if (!shot.isHitted)
            {
                return Nebula.Mmo.Games.SelectCharacterGame.characterName.Color("cyan") + ": " + mStrResShotMissed.Color("olive");
            }
            if (shot.isCritical)
            {
                // The log_crit and log_hit templates receive the character name as argument 0 and
                // the damage as argument 1.
                return string.Format(mStrLogCrit, Nebula.Mmo.Games.SelectCharacterGame.characterName, shot.damage);
            }
            return string.Format(mStrLogHit, Nebula.Mmo.Games.SelectCharacterGame.characterName, shot.damage);
        }

        /// <summary>
        /// Line for a shot that hit or targeted the player. The attacker name falls back from the
        /// character name, to the item Name, to the item type's enum name. For example, a source
        /// with no character and an empty Name is shown by its ItemType. source itself is
        /// dereferenced without a check, so it must not be null.
        /// </summary>
        public string FormatTarget(Mmo.Items.Item source, FireShotEventInfo shot)
        {
            LoadResources();
            string attackerName = string.Empty;
            if (source.character != null)
            {
                attackerName = source.character.characterName;
            }
            if (string.IsNullOrEmpty(attackerName))
            {
                attackerName = source.Name;
            }
            if (string.IsNullOrEmpty(attackerName))
            {
                attackerName = source.Type.toItemType().ToString();
            }
            // Same check order as FormatSource, but with different colours and with the
            // damage_to_you and targ_dmg templates for critical and normal hits.
            if (!shot.isHitAllowed)
            {
                return attackerName.Color("magenta") + ": " + mStrTargHitNotAllow.Color("brown");
            }
            if (!shot.isHitted)
            {
                return attackerName.Color("magenta") + ": " + mStrResShotMissed.Color("orange");
            }
            if (shot.isCritical)
            {
                return string.Format(mStrDamageToYou, attackerName, shot.damage);
            }
            return string.Format(mStrNormDamageToYou, attackerName, shot.damage);
        }

        public string FormatCredits(int credits)
        {
            LoadResources();
            // Argument 0 of the receive_credits template is the credit amount; FormatExp below
            // works the same way with receive_exp.
            return string.Format(mStrReceiveCredits, credits);
        }

        public string FormatExp(int exp)
        {
            LoadResources();
            return string.Format(mStrReceiveExp, exp);
        }

        public string FormatLowEnergy()
        {
            LoadResources();
            // With no arguments, string.Format still parses the template, so braces in
            // s_low_energy must be written as escaped pairs or a FormatException follows.
            return string.Format(mStrLowEnergy).Color("orange");
        }

        public string FormatRPCError(RPCErrorCode error)
        {
            // Loading is required here as well, because GetError reads mErrors, which stays empty
            // until LoadResources runs.
            LoadResources();
            // Codes with their own colour are handled first; the rest use the table in red, and
            // any code without a table entry gives an empty string.
            switch (error)
            {
                // These five codes use their own cached fields rather than mErrors, each with a
                // fixed colour.
                case RPCErrorCode.TOO_FAR:
                    return mStrErrTooFar.Color("red");
                case RPCErrorCode.OBJECT_NOT_FOUND:
                    return mStrErrObjNotFound.Color("orange");
                case RPCErrorCode.UNKNOW_USER_ERROR:
                    return mStrErrUnknown.Color("olive");
                case RPCErrorCode.IN_COMBAT:
                    return mStrErrInCombat.Color("purple");
                case RPCErrorCode.ERROR_INVENTORY_SPACE:
                    return mStrLowInventorySpace.Color("red");
                case RPCErrorCode.INVALID_RACE:
                    return GetError(error);
                case RPCErrorCode.ALREADY_EXISTS:
                    return GetError(error);
                case RPCErrorCode.POINT_NEAR_TO_CENTER:
                    return GetError(error);
                case RPCErrorCode.INVALID_WORLDRACE:
                    return GetError(error);
                case RPCErrorCode.NEED_CONSTRUCT_OUTPOST_BEFORE:
                    return GetError(error);
                case RPCErrorCode.MAX_OUPOST_FORTIFICATIONS_REACHED:
                    return GetError(error);
                case RPCErrorCode.POINT_NEAR_TO_OTHER_SYSTEM_CONSTRUCTION:
                    return GetError(error);
                case RPCErrorCode.MAX_COUNT_TURRETS_REACHED:
                    return GetError(error);
                case RPCErrorCode.NEED_MORE_FORTIFICATIONS:
                    return GetError(error);
                case RPCErrorCode.FORTIFICATION_DEPENDS_OUTPOST_FAIL:
                    return GetError(error);
                case RPCErrorCode.KEY_LEVEL_IN_NOT_RANGE:
                    return GetError(error);
                case RPCErrorCode.PLANET_NOT_FOUND:
                    return GetError(error);
                case RPCErrorCode.SLOT_NOT_FREE:
                    return GetError(error);
                case RPCErrorCode.ACCESS_DENIED:
                    return GetError(error);
                case RPCErrorCode.LOW_PVP_EXP_FOR_PERFORM_COMMAND:
                    return GetError(error);
                case RPCErrorCode.FORTIFICATION_NOT_FOUND:
                case RPCErrorCode.TARGET_BEACON_SLOTS_IS_FULL:
                    return GetError(error);
                // Table codes without their own case, such as MAX_TIER_REACHED, DONT_ENOUGH_ITEMS
                // and LEARNING_ALREADY_STARTED, land here and still get their red table text.
                default:
                    return GetError(error);
            }
        }

        /// <summary>
        /// The three colour helpers wrap caller text directly, so they need no loaded resources and
        /// skip LoadResources.
        /// </summary>
        public string FormatOrange(string text)
        {
            return text.Color("orange");
        }

        public string FormatGreen(string text)
        {
            return text.Color("green");
        }

        public string FormatRed(string text)
        {
            return text.Color("red");
        }

        /// <summary>
        /// Argument 0 of pvp_points_received is the count; FormatNewMessageCount fills
        /// new_mail_message in the same way.
        /// </summary>
        public string FormatPvpPointsReceived(int count)
        {
            LoadResources();
            return string.Format(mStrPvpPointsReceived, count);
        }

        public string FormatNewMessageCount(int count)
        {
            LoadResources();
            return string.Format(mStrNewMailMessageCount, count);
        }
    }
}
