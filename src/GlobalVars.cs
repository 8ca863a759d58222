/*
 * Holds static values that other scripts read and change directly, such as tiempoPartida and
 * coinsEarned.
 */
using UnityEngine;

public class GlobalVars : MonoBehaviour
{
    public static float tiempoPartida = 180;
    public static int coinsEarned = 0;
    public static bool sound;
    public static bool vib;
    public static int tukElegido = 1;
    public static int peoplePicked = 0;
    public static bool minimap;
}
