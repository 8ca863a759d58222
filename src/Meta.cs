using UnityEngine;

/// <summary>
/// Finish trigger. The success screen is raised through the static flag that UIController polls.
/// </summary>
public class Meta : MonoBehaviour
{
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
        // Only the vehicle's parts whose names contain ColliderBottom or ColliderBody count.
        if (other.name.Contains("ColliderBottom") || other.name.Contains("ColliderBody"))
        {
            UIController.Terminado = true;
            if (GlobalVars.vib)
            {
                Vibration.Vibrate(100);
            }
        }
    }
}
