using MoreMountains.CorgiEngine;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The level's manager: the Corgi LevelManager of this scene, with the id of the level in the game data.
    /// </summary>
    public class CCLevelManager : LevelManager
    {
        public static new CCLevelManager Instance => LevelManager.Instance as CCLevelManager;

        /// the id of this level in the game data (e.g. "Z1Q3")
        public string LevelId;
    }
}
