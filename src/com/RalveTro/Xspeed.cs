/*
 * Holds compile-time string constants: five achievement identifiers and one leaderboard
 * identifier, with no methods or state.
 */
using UnityEngine;

namespace com.RalveTro {
    public static class Xspeed {

        /// <summary>
        /// Being const, each value is embedded into calling code at compile time, so changing one
        /// needs rebuilding every assembly that uses it.
        /// </summary>
        public const string achievement_speedster = "YOUR_ACHIEVEMENT_SPEEDSTER_ID";

        public const string achievement_speed_of_sound = "YOUR_ACHIEVEMENT_SPEED_OF_SOUND_ID";

        public const string achievement_speed_junkie = "YOUR_ACHIEVEMENT_SPEED_JUNKIE_ID";

        public const string achievement_technician = "YOUR_ACHIEVEMENT_TECHNICIAN_ID";

        public const string leaderboard_score_ranking = "YOUR_LEADERBOARD_SCORE_RANKING_ID";

        public const string achievement_speed_of_light = "YOUR_ACHIEVEMENT_SPEED_OF_LIGHT_ID";
    }
}
