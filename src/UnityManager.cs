using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One manager lives across scene loads: muted scene changes and the forced interstitial ad.
/// </summary>
public class UnityManager : MonoBehaviour
{
    static UnityManager activeManager;

    /// <summary>
    /// Makes the manager, on a new object kept across scene loads, the first time it is asked for.
    /// </summary>
    public static UnityManager GetActiveUnityManager
    {
        get
        {
            if (activeManager == null)
            {
                GameObject manager = new GameObject("UnityManager");
                DontDestroyOnLoad(manager);
                activeManager = manager.AddComponent<UnityManager>();
            }
            return activeManager;
        }
    }

    public void LoadSceneMute(string scene)
    {
        AudioListener.pause = true;
        SceneManager.LoadSceneAsync(scene);
    }

    public void ForcePub()
    {
        AdMobInterstitialScript.ShowAd();
    }
}
