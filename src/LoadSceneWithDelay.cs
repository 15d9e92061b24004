using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneWithDelay : MonoBehaviour
{
    [SerializeField]
    private float delay;

    [SerializeField]
    private string sceneName;

    /// <summary>
    /// When set, this replaces sceneName in the Awake of every instance.
    /// </summary>
    public static string exceptionLevelName;

    [SerializeField]
    private bool additive;

    private float startTime;

    private bool done;

    private string sceneToLoad = string.Empty;

    void Awake()
    {
        // Without a scene name the delayed load is turned off.
        if (string.IsNullOrEmpty(sceneName))
        {
            done = true;
            Debug.Log("Scene filed can not be null");
            return;
        }
        if (!string.IsNullOrEmpty(exceptionLevelName)) {
            sceneToLoad = exceptionLevelName; // setta la sceneToLoad a exceptionLevelName (che parte da NULL) 
        } else {
            sceneToLoad = sceneName; // altrimenti sceneToLoad diventa uguale a sceneName
        }
        startTime = Time.time;
    }

    void Update()
    {
        if (done)
        {
            return;
        }

        // alla fine del delay carico la scena come da sceneToLoad
        if (Time.time - startTime > delay)
        {
            // Set before loading, so the delayed load fires only once.
            done = true;
            SceneManager.LoadScene(sceneToLoad, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }
    }

    // graziato da classe "CutsceneSkipController"
    public void LoadNow() {
        // Loads the same target, in the same mode chosen in Awake, without waiting for the delay,
        // and only once: it also ends the delayed load, which an additive load would otherwise repeat.
        if (done)
        {
            return;
        }
        done = true;
        SceneManager.LoadScene(sceneToLoad, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
    }
}
