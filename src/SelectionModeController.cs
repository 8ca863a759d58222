using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectionModeController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Stores the mode for later scenes: 0 loads Game, any other value GameContrarreloj.
    /// </summary>
    public void avanzar(int a) {
        PlayerPrefs.SetInt("modoJuego", a);
        SceneManager.LoadSceneAsync("TukSelection");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            goBack();
        }
    }
    public void goBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("Menu");
    }
}
