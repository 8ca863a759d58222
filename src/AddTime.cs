/*
 * Rewards the player when a collider whose name contains ColliderBottom or ColliderBody enters
 * this trigger, then deactivates the object.
 */
using UnityEngine;

public class AddTime : MonoBehaviour
{
    public static bool cogido = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Contains("ColliderBottom")||other.name.Contains("ColliderBody"))
        {
            cogido = true;
            // Mode 0, the default when the key is unset, adds 30 to tiempoPartida; any other mode
            // adds 15 to it and also grants coins.
            if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
            {
                GlobalVars.tiempoPartida += 30;
            }
            else
            {
                GlobalVars.coinsEarned += 50;
                PlayerPrefs.SetInt("moneyTotal", PlayerPrefs.GetInt("moneyTotal") + 100);
                GlobalVars.tiempoPartida += 15;
            }
            this.gameObject.SetActive(false);
        }
    }
}
