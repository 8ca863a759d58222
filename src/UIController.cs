/*
 * Drives the in-game HUD and how a round ends. In mode 0 the game length set by ParkController is
 * kept, while the other mode gets 30 seconds and one random boundary. Each FixedUpdate counts
 * GlobalVars.tiempoPartida down and tiempoCircuito up, showing game over when time runs out and
 * the success menu once Meta raises Terminado. A Time.timeScale of 0 marks a frozen game, and
 * music and audio follow it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIController : MonoBehaviour
{
    public AudioSource horn,musicaFondo;
    /// <summary>
    /// Static so the finish trigger can raise it without a reference; Start clears it for each new
    /// round.
    /// </summary>
    public static bool Terminado;
    public GameObject PauseMenu, GameOverMenu, succesMenu;
    public Text peoplePicked, peoplePickedBar,moneyPickedBar,timeBar,succesText, tiempoJuego;
    public Sprite banda1, banda2;
    public float tiempoCircuito;
    public GameObject[] limites;
    public GameObject vehiculo;
    
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        Terminado = false;
        peoplePickedBar.text = string.Empty + GlobalVars.peoplePicked;
        moneyPickedBar.text = string.Empty + GlobalVars.coinsEarned;

        tiempoCircuito = 0;
        if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
        {
        }
        else {
            // Contrarreloj round: 30 seconds and one boundary drawn at random, e.g. four
            // boundaries give limite 0 to 3.
            GlobalVars.tiempoPartida = 30;
            int limite = Random.Range(0, limites.Length);
            for (int i = 0; i < limites.Length; i++)
            {
                limites[i].SetActive(false);
            }
            limites[limite].SetActive(true);
            // For boundaries 0 and 3 the vehicle is turned 90 degrees about the vertical axis
            // before play.
            if (limite == 0 || limite == 3) {
                vehiculo.transform.Rotate(new Vector3(0, 90, 0));
            }
        }
        if (AudioListener.pause)
        {
            musicaFondo.Stop();
        }
        else if(GlobalVars.sound) {
            if (!musicaFondo.isPlaying)
            {
                musicaFondo.Play();
            }

        }
    }

    void FixedUpdate()
    {
        // Running out of time is checked before Terminado, so it wins if both hold. SetGameOver
        // sets timeScale to 0, which stops further FixedUpdate calls, so this branch runs once.
        if (GlobalVars.tiempoPartida <= 0 && Time.timeScale == 1)
        {
            timeBar.text = "00:00";
            SetGameOver();
            timeBar.text = "00:00";
            AudioListener.pause = true;
            musicaFondo.Stop();
        }
        else if (Terminado)
        {
            succesMenu.SetActive(true);
            float minutes = Mathf.Floor(tiempoCircuito / 60);
            float seconds = Mathf.Floor(tiempoCircuito % 60);

            succesText.text = "TIME: " + string.Format("{0:00}:{1:00}", minutes, seconds); ;
            Time.timeScale = 0;
            AudioListener.pause = true;
        }
        else
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so the countdown follows game time
            // and can dip below zero by up to one step.
            GlobalVars.tiempoPartida = GlobalVars.tiempoPartida - Time.deltaTime;
            float minutes = Mathf.Floor(GlobalVars.tiempoPartida / 60);
            float seconds = Mathf.Floor(GlobalVars.tiempoPartida % 60);

            timeBar.text = string.Format("{0:00}:{1:00}", minutes, seconds);

            tiempoCircuito += Time.deltaTime;

            if (GlobalVars.sound)
            {
                AudioListener.pause = false;
            }
            moneyPickedBar.text = string.Empty + GlobalVars.coinsEarned;
        }
        if (GlobalVars.tiempoPartida <= 0 && Time.timeScale == 0)
        {
            timeBar.text = "00:00";
        }

        // Runs after the branches above, so audio stops in the same step that freezes the game;
        // otherwise stopped music restarts when sound is enabled.
        if (Time.timeScale == 0)
        {
            AudioListener.pause = true;
            musicaFondo.Stop();
        }
        else if (GlobalVars.sound)
        {
            
            if (!musicaFondo.isPlaying)
            {
                AudioListener.pause = false;
                musicaFondo.Play();
            }
                    
        }
        
    }

    private void Update()
    {
        // FixedUpdate is not called while timeScale is 0, so this keeps the clock at 00:00 after a
        // timeout.
        if (GlobalVars.tiempoPartida <= 0 && Time.timeScale == 0)
        {
            timeBar.text = "00:00";
        }
    }

    public void newTurist()
    {
        peoplePickedBar.text = string.Empty + GlobalVars.peoplePicked;
        moneyPickedBar.text = string.Empty + GlobalVars.coinsEarned;
    }


    public void downHorn()
    {
        if (horn.isPlaying)
        {
            horn.Stop();
        }
        horn.Play();
    }

    public void SetGameOver()
    {
        timeBar.text = "00:00";
        GameOverMenu.SetActive(true);
        Time.timeScale = 0;
        timeBar.text = "00:00";
        float minutes = Mathf.Floor(tiempoCircuito / 60);
        float seconds = Mathf.Floor(tiempoCircuito % 60);

        if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
        {
            peoplePicked.text = "PEOPLE PICKED UP: " + GlobalVars.peoplePicked;
            tiempoJuego.text = "TIME: " + string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        else {
            peoplePicked.text ="TIME: " + string.Format("{0:00}:{1:00}", minutes, seconds);
        }
        AudioListener.pause = true;
    }

    public void SetPause()
    {
        PauseMenu.SetActive(true);
        AudioListener.pause = true;
        Time.timeScale = 0;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        if (GlobalVars.sound) {
            AudioListener.pause = false;

        }
        PauseMenu.SetActive(false);
    }

    /// <summary>
    /// Each exit resets timeScale to 1, as it persists across scene loads and the menus leave it at
    /// 0.
    /// </summary>
    public void Retry() {
        Time.timeScale = 1;
        UnityManager.GetActiveUnityManager.LoadSceneMute("Loading");
    }

    public void Exit()
    {
        Time.timeScale = 1;
        UnityManager.GetActiveUnityManager.LoadSceneMute("Principal");
    }

    public void changeMode()
    {
        Time.timeScale = 1;
        SceneManager.LoadSceneAsync("SelectionMode");       
    }
}
