using UnityEngine;

public class Sensor : MonoBehaviour
{
    public SecurityCamera securityCam;

    /// <summary>
    /// Needs a trigger collider on this object and a securityCam assigned, or the call fails.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player") // If the player enters the assigned camera object's sensor
        {
            securityCam.Alarm();// The camera's alarm is activated if a player comes near it
        }
    }
    
    
}
