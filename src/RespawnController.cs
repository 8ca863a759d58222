using UnityEngine;

public class RespawnController : MonoBehaviour
{
    public GameObject[] listaRespawns;
    public GameObject[] listaRelojes;
    int lastRespawn,lastReloj;
    public Helper helperArrow;

    // Start is called before the first frame update
    void Start()
    {
        lastRespawn = -1;
        lastReloj = -1;
        respawnNewPlace();
    }

    // Update is called once per frame
    void Update()
    {
        mostrarReloj();
    }

    /// <summary>
    /// Picks a random zone other than the last one. A zone whose first child has fewer than two
    /// children is skipped by picking again, and when none is left nothing is spawned. Mode 0 also
    /// places a clock, and the helper arrow is retargeted after activation.
    /// </summary>
    public void respawnNewPlace() {
        // Once no place but the last one has two children left, there is none to pick.
        bool quedan = false;
        for (int i = 0; i < listaRespawns.Length; i++)
        {
            quedan = quedan || (i != lastRespawn && listaRespawns[i].gameObject.transform.GetChild(0).GetChildCount() >= 2);
        }
        if (!quedan)
        {
            return;
        }
        int r = Random.Range(0,listaRespawns.Length);

        // The redraw needs at least two entries in listaRespawns to find a different index.
        while (r == lastRespawn) {
            r = Random.Range(0, listaRespawns.Length);
        }
        if (listaRespawns[r].gameObject.transform.GetChild(0).GetChildCount() < 2)
        {
            respawnNewPlace();
        }
        else
        {
            if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
            {
                generarReloj();
            }
            else
            {

            }
            listaRespawns[r].gameObject.SetActive(true);
            lastRespawn = r;
            helperArrow.getNewTarget();
        }
        
    }

    /// <summary>
    /// Acts only after AddTime.cogido is set. Clearing it means each pickup yields exactly one new
    /// clock.
    /// </summary>
    public void mostrarReloj() { 
        if (AddTime.cogido){
            AddTime.cogido = false;
            generarReloj();
        }
    }

    /// <summary>
    /// Uses the same no-repeat rule as the zones, so listaRelojes needs at least two entries.
    /// </summary>
    public void generarReloj() {
        int r = Random.Range(0, listaRelojes.Length);
        while (r == lastReloj)
        {
            r = Random.Range(0, listaRelojes.Length);
        }
        listaRelojes[r].gameObject.SetActive(true);
        lastReloj = r;
    }
}
