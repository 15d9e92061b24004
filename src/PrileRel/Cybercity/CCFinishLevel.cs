/*
 * Ends a level once: it extends the engine's FinishLevel to play a reach sound, then opens a recap
 * popup or loads the next level.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PrileRel.Cybercity.Tools;


namespace PrileRel.Cybercity
{
	[AddComponentMenu("Cybercity/Level/CCFinishLevel")]
	public class CCFinishLevel : FinishLevel
	{
		public AudioClip ReachSfx;
		bool locked;

		[Tooltip("Mostra la schermata che ricapitola la situazione del livello")]
		[Space]
		public bool showRecapScreen = true;
		string LevelRecapName = "GUI_Popup_LevelRecap";

		public override void GoToNextLevel()
		{
			if (ReachSfx != null)
			{
				SoundManager.Instance.PlaySound(ReachSfx, transform.position);
			}
			// The sound and the LevelComplete event fire on every call; the lock below only keeps
			// the music change and the scene load from repeating.
			MMEventManager.TriggerEvent(new CorgiEngineEvent(CorgiEngineEventTypes.LevelComplete));
			if (locked)
				return;

			locked = true;
			CCSoundManager.Instance.PlayMenuSoundtrack();
			if (showRecapScreen)
			{
				CCLoadingSceneManager.LoadSceneAdditive(LevelRecapName);
			}
			else
			{
				if (CCLevelManager.Instance != null)
				{
					CCLevelManager.Instance.GotoLevel(LevelName);
				}
				else
				{
					LoadingSceneManager.LoadScene(LevelName);
				}
			}
		}
	}
}
