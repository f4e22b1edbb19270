using UnityEngine;

namespace Elvavel {
    [System.Serializable]
    public class ExperienceSystem {
        [Tooltip("Current level. Max level is assumed to be the number of entries in the experience table.")]
        public int level;

        [Tooltip("How much experience has been acquired. The value is automatically deduced by the level, " +
            "so if you want an Actor to be level 3, all you need to modify is the level, not this value.")]
        public float experience;

        [Tooltip("Represents how much experience is needed to reach subsequent levels.")]
        public System.Collections.Generic.List<int> experienceTable = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Sets experience to the table entry for the current level, so only level needs editing;
        /// level must be a valid index.
        /// </summary>
        public void Init() {
            if(experienceTable.Count == 0) {
                return;
            }

            experience = experienceTable[level];
        }

        /// <summary>
        /// Adds experience to the Actor and returns whether or not a level change - and how many - happens.
        /// </summary>
        /// <param name="experience"></param>
        /// <returns></returns>
        public int AddExperience(float experience) {

            if(experienceTable.Count == 0) {
                return 0;
            }

            int levelsGained = 0;

            // Experience is still added at max level even though no level is gained.
            this.experience += experience;

            // If the actor is already at max level, then leave.
            if(ReachedMaxLevel(level)) {
                return 0;
            }

            // Can gain several levels at once; e.g. with table 0, 10, 30 and 35 experience at
            // level 0, two levels are gained and the loop stops at the top level.
            while(ShouldLevelUpHappen(level)) {
                level++;
                levelsGained++;
            }
            
            return levelsGained;
        }

        /// <summary>
        /// Returns the amount of experience to reach the next level.
        /// </summary>
        /// <returns></returns>
        public int ToNext() {
            // Table values are totals, so this is the next total minus the current experience,
            // truncated to int.
            return ReachedMaxLevel(level) ? 0 : (int)(experienceTable[level + 1] - experience);
        }

        /// <summary>
        /// Returns whether or not the actor has reached the maximum level.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private bool ReachedMaxLevel(int level) {

            if(experienceTable.Count == 0) {
                return false;
            }

            // Levels index the table from 0, so the top level is Count - 1.
            return level == experienceTable.Count - 1;
        }

        /// <summary>
        /// Returns whether or not the actor should level up.
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        private bool ShouldLevelUpHappen(int level) {

            if(this.ReachedMaxLevel(level)) {
                return false;
            }

            return experience >= experienceTable[level + 1];
        }

        public string Serialize(Framework.LoadStyle loadStyle) {
            string stream = string.Empty;

            stream += " " + level;
            stream += " " + experience;

            // Writes level then experience, each preceded by a space, and ends with a separator.
            return stream + " | ";
        }

        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine, Map mapBeingLoaded) {
            string[] serializedParts = fileLine.Split(' ');

            // Trims each piece so stray whitespace around the numbers does not break parsing.
            for(int i = 0; i < serializedParts.Length; i++) {
                serializedParts[i] = serializedParts[i].Trim();
            }
            
            level = int.Parse(serializedParts[0]);
            experience = float.Parse(serializedParts[1]);
        }
    }
}
