/*
 * Loads Unity scenes through a static target scene name and mode that static calls set and a
 * CCLoadingSceneManager instance's Start later reads. Single loads open a loading-screen scene
 * whose loader starts the async load, hold activation for DelayTime seconds, then switch scenes.
 * Additive loads spawn a temporary GameObject carrying this component, wait for completion, make
 * the new scene active and destroy every loader. Unload helpers start an async unload and raise
 * AdditiveSceneUnloaded.
 */
using MoreMountains.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrileRel.Cybercity.Tools
{
    public class CCLoadingSceneManager : LoadingSceneManager
    {
        /// <summary>
        /// Static so a mode set by the static loaders survives until a new instance's Start reads
        /// it.
        /// </summary>
        protected static LoadSceneMode _sceneMode = LoadSceneMode.Single;
        /// <summary>
        /// Empty delegate bodies let the events be invoked without a null check; listeners attach
        /// with +=.
        /// </summary>
        public static Action<string> AdditiveSceneLoaded = delegate (string sceneLoaded) { };
        public static Action<string> AdditiveSceneUnloaded = delegate (string sceneUnloaded) { };
        /// <summary>
        /// Seconds a single-mode load holds activation, e.g. 4 keeps the loading screen up at least
        /// four seconds.
        /// </summary>
        public float DelayTime = 4;
        public CCLoadingSceneManager() { }

        public static void LoadSceneAdditive(string sceneToLoad)
        {
            _sceneToLoad = sceneToLoad;
            _sceneMode = LoadSceneMode.Additive;

            // The new component's Start picks up the static fields set just above and begins the
            // additive load.
            GameObject newLoadingSceneManager = new GameObject();
            newLoadingSceneManager.AddComponent<CCLoadingSceneManager>();

            // Raised at once, before Start runs and before the scene has loaded.
            AdditiveSceneLoaded(sceneToLoad);
        }

        public static void LoadSceneSingle(string sceneToLoad)
        {
            _sceneToLoad = sceneToLoad;
            _sceneMode = LoadSceneMode.Single;
            // High priority makes background loading faster at the cost of frame time.
            Application.backgroundLoadingPriority = ThreadPriority.High;

            // With no loading screen name nothing loads here, and _sceneToLoad just waits for some
            // later loader's Start.
            if (LoadingScreenSceneName != null)
            {
                SceneManager.LoadScene(LoadingScreenSceneName);
            }
        }

        public static void LoadSceneSingle(string sceneToLoad, string loadingSceneName)
        {
            _sceneToLoad = sceneToLoad;
            _sceneMode = LoadSceneMode.Single;
            Application.backgroundLoadingPriority = ThreadPriority.High;

            // The loading scene is expected to hold a CCLoadingSceneManager whose Start performs
            // the actual load.
            SceneManager.LoadScene(loadingSceneName);
        }

        protected override void Start()
        {
            if (GameObject.FindObjectsOfType<CCLoadingSceneManager>().Length > 1)
            {
                Destroy(gameObject); //Allow only one LoadingSceneManager to exist at a time
                StopCoroutine(LoadAsynchronously());
                return;
            }

            // A non-null static operation means some loader has already started a load.
            if (_asyncOperation != null)
            {
                Destroy(gameObject);
                return;
            }

            // An additive request for a scene that is already open is dropped, so it is never
            // loaded twice.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                if (SceneManager.GetSceneAt(i).name.Equals(_sceneToLoad))
                {
                    Destroy(gameObject);
                    return;
                }
            }

            // An empty name means nothing was requested.
            if (_sceneToLoad != string.Empty)
            {
                StartCoroutine(LoadAsynchronously());
            }
        }

        /// <summary>
        /// Replaces the base Update so no per-frame work happens.
        /// </summary>
        protected override void Update()
        {
        }

        protected override IEnumerator LoadAsynchronously()
        {
            if (_sceneMode == LoadSceneMode.Single)
            {
                _asyncOperation = SceneManager.LoadSceneAsync(_sceneToLoad, LoadSceneMode.Single);
                // Loading continues in the background, but the scene does not switch until this is
                // set back to true.
                _asyncOperation.allowSceneActivation = false;
                while (_asyncOperation.isDone)
                {
                    yield return null;
                }

                yield return new WaitForSeconds(DelayTime);

                _asyncOperation.allowSceneActivation = true;
            }
            else if (_sceneMode == LoadSceneMode.Additive)
            {
                _asyncOperation = SceneManager.LoadSceneAsync(_sceneToLoad, LoadSceneMode.Additive);
                while (!_asyncOperation.isDone)
                {
                    yield return null;
                }

                // An additively loaded scene does not become active by itself; objects created
                // later go to the active scene.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneToLoad));
                // Destroys every loader, this one included, which also ends this coroutine.
                CCLoadingSceneManager[] SceneLoader = GameObject.FindObjectsOfType<CCLoadingSceneManager>();
                foreach (CCLoadingSceneManager Loader in SceneLoader)
                {
                    Destroy(Loader.gameObject);
                }
            }
        }

        public static void UnloadScene(string sceneToUnload)
        {
            Application.backgroundLoadingPriority = ThreadPriority.High;
            if (sceneToUnload != null)
            {
                SceneManager.UnloadSceneAsync(sceneToUnload);
                // The unload is asynchronous, so listeners hear of it before it finishes.
                AdditiveSceneUnloaded(sceneToUnload);
            }
        }

        public static void UnloadCurrentActiveScene()
        {
            Application.backgroundLoadingPriority = ThreadPriority.High;
            SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
            AdditiveSceneUnloaded(SceneManager.GetActiveScene().name);
        }

        public static int getAllSceneCount
        {
            get
            {
                return SceneManager.sceneCount;
            }
        }

        public static string GetActiveSceneName()
        {
            return SceneManager.GetActiveScene().name;
        }

        public static void SetActiveSceneTo(string sceneName)
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        }
    }
}
