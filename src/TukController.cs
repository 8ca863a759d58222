/*
 * Runs the vehicle selection screen: the player cycles through five vehicles, unlocks locked ones
 * with saved coins or a rewarded video, and starts a game with the chosen one. Unlock state lives
 * in PlayerPrefs keys tuk2block to tuk5block, where 1 means unlocked, and the coin balance in
 * moneyTotal. Start copies these into fields, and each purchase or reward writes the field back
 * and saves. goTuk opens the purchase dialog and sets the price, doYes pays or falls back to the
 * video offer, and the ad callbacks credit 100 coins. goGo stores the zero-based vehicle index in
 * GlobalVars.tukElegido before loading the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TukController : MonoBehaviour, AdMobVideoRewardScript.IAdMobVideoRewardListener
{
    public Text money;
    public Text monedasEmergente;
    /// <summary>
    /// loadTuk matches these sprites to tukActual 1 to 5; candado2 to candado5 are lock overlays,
    /// and vehicle 1 has none because it is never locked.
    /// </summary>
    public Sprite tuk1, tuk2, tuk3, tuk4,tuk5,candado2,candado3,candado4,candado5;
    public Image tukImage, candado;
    public GameObject unlockEmer, ventana1, ventana2, ventanaVideo,loading;

    /// <summary>
    /// tukActual is one-based (1 to 5), unlike GlobalVars.tukElegido. precio holds the price from
    /// the last goTuk call and stays until the next one.
    /// </summary>
    int moneyActual, tukActual, precio;
    /// <summary>
    /// True means locked; the saved keys use the opposite sense, where 0 or missing means locked.
    /// </summary>
    bool tuk1block, tuk2block, tuk3block, tuk4block,tuk5block;

    // Start is called before the first frame update
    void Start()
    {
        // moneyActual is the working balance; it is written back to moneyTotal after every change.
        moneyActual = PlayerPrefs.GetInt("moneyTotal", 0);
        money.text = string.Empty + PlayerPrefs.GetInt("moneyTotal", 0);
        tuk1block = false;
        if (PlayerPrefs.GetInt("tuk2block", 0) == 0)
        {
            tuk2block = true;
        }
        else
        {
            tuk2block = false;
        }
        if (PlayerPrefs.GetInt("tuk3block", 0) == 0)
        {
            tuk3block = true;
        }
        else
        {
            tuk3block = false;
        }
        if (PlayerPrefs.GetInt("tuk4block", 0) == 0)
        {
            tuk4block = true;
        }
        else
        {
            tuk4block = false;
        }

        if (PlayerPrefs.GetInt("tuk5block",0) == 0)
        {
            tuk5block = true;
        }
        else
        {
            tuk5block = false;
        }

        // The screen always opens on the first vehicle, which is free.
        tukActual = 1;
        loadTuk();

        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
        ventanaVideo.SetActive(false);

        // Registers this screen as reward listener only when none is set, so an existing listener
        // is kept; the lookup throws if no AdMobVideoReward object exists.
        if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener == null)
        {
            GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().Listener = this;
        }

    }

    void loadTuk()
    {
        // A tukActual outside 1 to 5 matches no case and leaves the image unchanged.
        switch (tukActual)
        {
            case 1:
                tukImage.sprite = tuk1;
                candado.enabled = false;
                break;
            case 2:
                tukImage.sprite = tuk2;
                candado.sprite = candado2;
                if (tuk2block)
                {
                    candado.enabled = true;
                }
                else
                {
                    candado.enabled = false;
                }
                break;
            case 3:
                tukImage.sprite = tuk3;
                candado.sprite = candado3;
                if (tuk3block)
                {
                    candado.enabled = true;
                }
                else
                {
                    candado.enabled = false;
                }
                break;
            case 4:
                tukImage.sprite = tuk4;
                candado.sprite = candado4;
                if (tuk4block)
                {
                    candado.enabled = true;
                }
                else
                {
                    candado.enabled = false;
                }
                break;
            case 5:
                tukImage.sprite = tuk5;
                candado.sprite = candado5;
                if (tuk5block)
                {
                    candado.enabled = true;
                }
                else
                {
                    candado.enabled = false;
                }
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape first closes an open dialog; it leaves the screen only when no dialog is open
            // and the loading panel is hidden, so Escape does nothing once a game start has begun.
            if (unlockEmer.activeInHierarchy)
            {
                unlockEmer.SetActive(false);
                ventana1.SetActive(false);
                ventana2.SetActive(false);
                ventanaVideo.SetActive(false);
            }
            else if (!loading.activeInHierarchy)
            {
                goBack();
            }
        }
    }

    public void verVideo()
    {
        // Without internet only the video window and ventana2 are hidden, while unlockEmer stays
        // open.
        if (AndroidNativeFunctions.isConnectInternet())
        {
            if (GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().isVideoLoaded())
            {
                GameObject.Find("AdMobVideoReward").GetComponent<AdMobVideoRewardScript>().ShowAd();
            }
            else
            {
                // When no video is loaded, ForcePub is called and the same 100-coin reward as
                // OnAdReceiveReward is granted directly.
                UnityManager.GetActiveUnityManager.ForcePub();
                unlockEmer.SetActive(false);
                ventanaVideo.SetActive(false);
                ventana1.SetActive(false);
                ventana2.SetActive(false);
                moneyActual = moneyActual + 100;
                PlayerPrefs.SetInt("moneyTotal", moneyActual);
                PlayerPrefs.Save();
                money.text = string.Empty + moneyActual;
            }
        }
        else
        {
            ventanaVideo.SetActive(false);
            ventana2.SetActive(false);
        }
    }


    public void goBack()
    {
        UnityManager.GetActiveUnityManager.LoadSceneMute("SelectionMode");
    }

    public void goGo() {
        // Locked vehicles do nothing here. Each case maps one-based tukActual to zero-based
        // tukElegido, e.g. vehicle 3 stores 2, which ParkController uses to index camiones.
        switch (tukActual)
        {
            case 1:
                GlobalVars.tukElegido = 0;
                loading.SetActive(true);
               avanzar();

                break;
            case 2:
                if (!tuk2block) {
                    GlobalVars.tukElegido = 1;
                    loading.SetActive(true);
                    avanzar();
                }
                break;
            case 3:
                if (!tuk3block)
                {
                    GlobalVars.tukElegido = 2;
                    loading.SetActive(true);
                    avanzar();
                }
                break;
            case 4:
                if (!tuk4block)
                {
                    GlobalVars.tukElegido = 3;
                    loading.SetActive(true);
                    avanzar();
                }
                break;
            case 5:
                if (!tuk5block)
                {
                    GlobalVars.tukElegido = 4;
                    loading.SetActive(true);
                    avanzar();
                }
                break;
        }
    }

    /// <summary>
    /// modoJuego 0 or missing loads Game, any other value loads GameContrarreloj.
    /// </summary>
    public void avanzar() {
        if (PlayerPrefs.GetInt("modoJuego",0)==0)
        {
            SceneManager.LoadSceneAsync("Game");
        }
        else
        {
            SceneManager.LoadSceneAsync("GameContrarreloj");
        }       
    }

    /// <summary>
    /// goIzq and goDer wrap around: left from 1 gives 5, right from 5 gives 1.
    /// </summary>
    public void goIzq() {
        if (tukActual > 1)
        {
            tukActual--;
        }
        else {
            tukActual = 5;
        }
        loadTuk();
    }
    public void goDer()
    {
        if (tukActual < 5)
        {
            tukActual++;
        }
        else
        {
            tukActual = 1;
        }
        loadTuk();
    }

    public void goTuk() {
        // Prices are 1000, 1500, 2000 and 2500 for vehicles 2 to 5. For vehicle 1 or an unlocked
        // vehicle no dialog opens, and precio keeps its previous value, which is still written to
        // monedasEmergente.
        switch (tukActual)
        {
            case 1:
                break;
            case 2:
                if (tuk2block) {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1000;
                }
                break;
            case 3:
                if (tuk3block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 1500;
                }
                break;
            case 4:
                if (tuk4block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 2000;
                }
                break;
            case 5:
                if (tuk5block)
                {
                    unlockEmer.SetActive(true);
                    ventana1.SetActive(true);
                    ventana2.SetActive(false);
                    ventanaVideo.SetActive(false);
                    precio = 2500;
                }
                break;
        }
        monedasEmergente.text = string.Empty + precio;
    }

    /// <summary>
    /// Subtracts precio, saves, refreshes the label, closes the dialog and reloads the view so the
    /// lock icon disappears. Callers clear the block flag and check the balance first; e.g. 1200
    /// coins buying vehicle 2 leaves 200.
    /// </summary>
    void pagarTaxi() {
        moneyActual = moneyActual - precio;
        PlayerPrefs.SetInt("moneyTotal", moneyActual);
        PlayerPrefs.Save();
        money.text = string.Empty+moneyActual;
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
        loadTuk();
    }

    public void doYes() {
        // Buys only when the balance covers precio, so goTuk must have set the price for this same
        // vehicle. The flag key is set before pagarTaxi, whose PlayerPrefs.Save persists it with
        // the balance. Short of coins, the video offer is shown instead; vehicle 1 is ignored.
        switch (tukActual)
        {
            case 2:
                if (moneyActual >= precio)
                {
                    tuk2block = false;
                    PlayerPrefs.SetInt("tuk2block", 1);
                    pagarTaxi();
                }
                else {
                    MostrarEmergenteVideo();
                }
                break;
            case 3:
                if (moneyActual >= precio)
                {
                    tuk3block = false;
                    PlayerPrefs.SetInt("tuk3block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();
                   
                }
                break;
            case 4:
                if (moneyActual >= precio)
                {
                    tuk4block = false;
                    PlayerPrefs.SetInt("tuk4block", 1);
                    pagarTaxi();
                }                     
                else
                {
                    MostrarEmergenteVideo();
                    
                }
                break;
            case 5:
                if (moneyActual >= precio)
                {
                    tuk5block = false;
                    PlayerPrefs.SetInt("tuk5block", 1);
                    pagarTaxi();
                }
                else
                {
                    MostrarEmergenteVideo();

                }
                break;
        }
    }

    void MostrarEmergenteVideo()
    {
        ventana1.SetActive(false);
        // With internet the video offer window opens, otherwise ventana2 does.
        if (AndroidNativeFunctions.isConnectInternet())
        {
            ventanaVideo.SetActive(true);
        }
        else {
            ventana2.SetActive(true);
        }
    }

    /// <summary>
    /// doNo and doOk do the same thing, and neither hides ventanaVideo.
    /// </summary>
    public void doNo() {
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
    }

    public void doOk()
    {
        unlockEmer.SetActive(false);
        ventana1.SetActive(false);
        ventana2.SetActive(false);
    }

    //delegados de admobreward

    public void OnAdReceiveReward()
    {
        // Closes all dialogs and credits 100 coins to the field and moneyTotal, saving at once.
        ventana1.SetActive(false);
        unlockEmer.SetActive(false);
        ventanaVideo.SetActive(false);
        ventana2.SetActive(false);
        moneyActual = moneyActual + 100;
        PlayerPrefs.SetInt("moneyTotal", moneyActual);
        PlayerPrefs.Save();
        money.text = string.Empty + moneyActual;
    }

    public void OnAdCloseReward()
    {
        ventana1.SetActive(false);
        unlockEmer.SetActive(false);
        ventanaVideo.SetActive(false);
        ventana2.SetActive(false);
    }

    /// <summary>
    /// Ad errors are ignored and no dialog is closed.
    /// </summary>
    public void onErrorReward(string err)
    {
    }
}
