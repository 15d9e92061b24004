using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Events;

namespace PrileRel.Cybercity
{
    /// <summary>
    /// The level's manager: the Corgi LevelManager of this scene, with the id of the level in the game data.
    /// It hands the bytecoins picked in the level (CCBytecoinsEvent Add) on to the saved economy.
    /// </summary>
    public class CCLevelManager : LevelManager, MMEventListener<CCBytecoinsEvent>
    {
        public static new CCLevelManager Instance => LevelManager.Instance as CCLevelManager;

        /// the id of this level in the game data (e.g. "Z1Q3")
        public string LevelId;

        public virtual void OnMMEvent(CCBytecoinsEvent bytecoinsEvent)
        {
            if (bytecoinsEvent.EventType == CCBytecoinsEventType.Add) PersistentSingleton<CCSaveManagerToolbox>.Instance.AddBytecoin(bytecoinsEvent.Bytecoins);
        }

        /// <summary>
        /// Leaves the level for another one, through the game's loading screen.
        /// </summary>
        public override void GotoLevel(string levelName)
        {
            MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.LevelEnd));
            PrileRel.Cybercity.Tools.CCLoadingSceneManager.LoadSceneSingle(levelName);
        }

        protected override void OnEnable() { base.OnEnable(); this.MMEventStartListening<CCBytecoinsEvent>(); }
        protected override void OnDisable() { base.OnDisable(); this.MMEventStopListening<CCBytecoinsEvent>(); }
    }
}
