/*
 * Handles the player vehicle's visits to zones tagged RespawnPoint. Start resets the round
 * counters, sets the minimap and the 180-second game length for mode 0, shows only the chosen
 * vehicle and applies the sound setting. Staying in a zone counts physics steps; at 250 the zone
 * is retired, 100 coins go to both the round and the saved total, and UIController and
 * RespawnController refresh the score and open a new zone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkController : MonoBehaviour
{
    /// <summary>
    /// Counts OnTriggerStay calls in the current zone; entry and exit both reset it, so each visit
    /// starts from zero.
    /// </summary>
    int contadorTrigger;
    public RespawnController respawnController;
    public UIController uiController;
    public GameObject minimap,contenedor;
    public GameObject[] camiones;
    ZonaAparc zonaAparc;
    public Animator RecogerBasura;
    void Start()
    {
        GlobalVars.peoplePicked = 0;
        GlobalVars.coinsEarned = 0;
        if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
        {
            uiController.newTurist();
            GlobalVars.tiempoPartida = 180;//3 * 60
            if (GlobalVars.minimap)
            {
                minimap.SetActive(true);
            }
            else
            {
                minimap.SetActive(false);
            }
        }
        else {
            minimap.SetActive(false);
        }
        for (int i = 0; i < camiones.Length; i++)
        {
            camiones[i].SetActive(false);
        }
        // tukElegido is the zero-based index stored by the vehicle selection screen and must be
        // within camiones.
        camiones[GlobalVars.tukElegido].SetActive(true);
        contenedor.SetActive(false);
        RecogerBasura.SetBool("animar", false);
        if (GlobalVars.sound)
        {
            AudioListener.pause = false;
        }
        else
        {
            AudioListener.pause = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "RespawnPoint")
        {
            contadorTrigger = 0;
            if (GlobalVars.vib)
            {
                Vibration.Vibrate(100);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "RespawnPoint") {
            contadorTrigger = 0;
            other.gameObject.GetComponent<ZonaAparc>().setExit();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "RespawnPoint")
        {
            // With a 0.02 s fixed step, 250 stays take about five seconds of unbroken contact.
            if (contadorTrigger >= 250)
            {
                contenedor.SetActive(true);
                RecogerBasura.SetBool("animar", true);
                StartCoroutine(ocultar());
                // The zone's grandparent is hidden and the trigger is moved and retagged, so it no
                // longer matches RespawnPoint and cannot pay out again.
                other.gameObject.transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
                other.gameObject.transform.parent = GameObject.Find("ZonasRecicladas").transform;
                other.gameObject.tag = "Reciclado";
                other.gameObject.GetComponent<ZonaAparc>().setNormal();
                GlobalVars.coinsEarned = GlobalVars.coinsEarned + 100;
                GlobalVars.peoplePicked++;
                PlayerPrefs.SetInt("moneyTotal", PlayerPrefs.GetInt("moneyTotal") + 100);
                if (GlobalVars.vib)
                {
                    Vibration.Vibrate(300);
                }
                uiController.newTurist();
                respawnController.respawnNewPlace();
            }
            else {
                contadorTrigger++;
                other.gameObject.GetComponent<ZonaAparc>().setEnter();
            }
        }
    }

    IEnumerator ocultar()
    {
        // animar stays true for one second; the container then remains visible 4.8 s longer. Both
        // waits use scaled time.
        yield return new WaitForSeconds(1);
        RecogerBasura.SetBool("animar", false);
        yield return new WaitForSeconds(4.8f);
        contenedor.SetActive(false);
    }
}
