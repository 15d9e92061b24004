/*
 * Serializable progress record for one level, holding counters for quests, kills, minigame score
 * and collected bytecoin, plus rank, high score, completion time and a played flag.
 */
using System;

namespace PrileRel.Cybercity
{
    [Serializable]
    public class LevelPersistentData
    {
		public int questPassed;
		public int enemyKilled;
		public int minigameScore;
        public int bytecoinCollected;
        public int rank;
        public int levelHighScore;
        public float completedTime;
        public bool played;

        /// <summary>
        /// Describes an untouched level: every counter and the time are zero, and played is false.
        /// </summary>
        public LevelPersistentData()
	    {
            questPassed = 0;
            enemyKilled = 0;
            minigameScore = 0;
            bytecoinCollected = 0;
            rank = 0;
            levelHighScore = 0;
            completedTime = 0;
            played = false;
		}
		
		/// <summary>
		/// Records results from a play, and played defaults to true when omitted; for example, new
		/// LevelPersistentData(3, 10, 0, 25, 2, 900, 61.5f) gives played true with the other values
		/// stored as passed.
		/// </summary>
		public LevelPersistentData(int questPassed, int enemyKilled, int minigameScore, int bytecoinCollected, int rank, int levelHighScore, float completedTime, bool played = true)
		{
			this.questPassed = questPassed;
			this.enemyKilled = enemyKilled;
			this.minigameScore = minigameScore;
            this.bytecoinCollected = bytecoinCollected;
            this.rank = rank;
            this.levelHighScore = levelHighScore;
            this.completedTime = completedTime;
            this.played = played;
		}
		
		/// <summary>
		/// Writes all eight fields to the Unity console as one line for debugging.
		/// </summary>
		public void printInfo()
		{
            UnityEngine.Debug.LogFormat("quest passed: {0}, enemy killed: {1}, minigame score: {2} bytecoin collected: {3} rank: {4} level high score: {5} completed time: {6} already played: {7} ",
										questPassed, enemyKilled, minigameScore, bytecoinCollected, rank, levelHighScore, completedTime, played);
		}
	}
}
