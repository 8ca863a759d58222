using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape goes back to Principal through UnityManager's muted load.
            UnityManager.GetActiveUnityManager.LoadSceneMute("Principal");
        }
    }
    /// <summary>
    /// The menu buttons load scenes directly with SceneManager.
    /// </summary>
    public void goNewGame() {
        SceneManager.LoadSceneAsync("SelectionMode");
    }

    public void goSettings() {
        SceneManager.LoadSceneAsync("Settings");
    }

    public void goControls() {
        SceneManager.LoadSceneAsync("Controls");
    }

}
