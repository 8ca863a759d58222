/*
 * Keeps Time.timeScale at 1 while this scene runs, then after three seconds loads Game when the
 * saved modoJuego is 0 or missing, and GameContrarreloj for any other value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour
{
    void Start()
    {
        // WaitForSeconds counts scaled time, so a timeScale of 0 left over from a paused round
        // would stall avanzar.
        Time.timeScale = 1;
        StartCoroutine(avanzar());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {

        }
        Time.timeScale = 1;
    }

    void FixedUpdate() {
        Time.timeScale = 1;
    }

    IEnumerator avanzar()
    {
        yield return new WaitForSeconds(3);
        if (PlayerPrefs.GetInt("modoJuego", 0) == 0)
        {
            SceneManager.LoadSceneAsync("Game");
        }
        else {
            SceneManager.LoadSceneAsync("GameContrarreloj");
        }
    }
}
