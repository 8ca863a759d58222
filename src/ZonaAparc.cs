using UnityEngine;

/// <summary>
/// Pickup zone's trigger. Its colour shows the vehicle inside (green), gone before the pickup (red)
/// or neither (the colour it had at Start).
/// </summary>
public class ZonaAparc : MonoBehaviour
{
    Color colorNormal;

    void Start()
    {
        colorNormal = GetComponent<Renderer>().material.color;
    }

    public void setEnter()
    {
        GetComponent<Renderer>().material.color = Color.green;
    }

    public void setExit()
    {
        GetComponent<Renderer>().material.color = Color.red;
    }

    public void setNormal()
    {
        GetComponent<Renderer>().material.color = colorNormal;
    }
}
