using UnityEngine;

/// <summary>
/// The Settings scene's switches. The values live in GlobalVars for the run.
/// </summary>
public class SettingsController : MonoBehaviour
{
    public void setSound(bool a)
    {
        GlobalVars.sound = a;
    }

    public void setVib(bool a)
    {
        GlobalVars.vib = a;
    }

    public void setMinimap(bool a)
    {
        GlobalVars.minimap = a;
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
