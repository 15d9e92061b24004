/*
 * Loads the configured scene from a UI callback, playing the select sound first and then handing
 * off to the single or additive loader according to loadMode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using PrileRel.Cybercity;

namespace PrileRel.Cybercity.Tools
{
    /// <summary>
    /// Possiamo usarlo sui vari canvas per caricare dei livelli diversi
    /// </summary>
    public class LoadLevelAction : MonoBehaviour
    {
        public string levelToLoad;
        public LoadSceneMode loadMode = LoadSceneMode.Single;

        public void LoadLevel()
        {
            // Only null is rejected. An empty string still goes on to the sound and the loader.
            if (levelToLoad == null) return;

            // The sound is requested before the load starts, so it plays even if the scene change
            // follows right away.
            CCSoundManager.Instance.PlaySoundFx(C.AUDIO_BUTTON_SELECT, false);

            // The two checks are independent ifs. LoadSceneMode has only Single and Additive, so
            // exactly one of them runs.
            if (loadMode == LoadSceneMode.Single)
            {
                CCLoadingSceneManager.LoadSceneSingle(levelToLoad);
            }

            if (loadMode == LoadSceneMode.Additive)
            {
                CCLoadingSceneManager.LoadSceneAdditive(levelToLoad);
            }
        }

    }
}
