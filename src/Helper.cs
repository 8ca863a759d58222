using UnityEngine;

/// <summary>
/// The arrow that points the driver at the current pickup zone.
/// </summary>
public class Helper : MonoBehaviour
{
    Transform target;

    void Update()
    {
        transform.LookAt(target);
    }

    /// <summary>
    /// The active zone is the one tagged RespawnPoint.
    /// </summary>
    public void getNewTarget()
    {
        target = GameObject.FindWithTag("RespawnPoint").transform;
    }
}
