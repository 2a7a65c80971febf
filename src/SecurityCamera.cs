using UnityEngine;

public class SecurityCamera : MonoBehaviour
{
    public float searchAngle; // How furthest the camera can go
    public float searchSpeed; // How fast the camera searches

    float startAngle;
    float currentAngle;
    bool alarm;
    public int enemySpawn; // Amount of enemies a security camera can spawn when activated
    public GameObject enemy; // A prefab of enemy unit
    public Transform spawnPoint; // Position that a unit spawns at, relative to the security camera
    // Start is called before the first frame update
    void Start()
    {
        // rotation.z here is a quaternion component, not degrees; startAngle is not read anywhere
        // below.
        startAngle = transform.rotation.z; // Legacy from previous version of script
    }

    // Update is called once per frame
    void Update()
    {
        if (alarm == false) // If the camera detects the player, it deactivates its own searching behavior
        { // If camera does not detect player, it becomes active
            currentAngle = Mathf.PingPong(Time.time * searchSpeed, searchAngle); // Allows the camera to travel back and forwards within the area defined by searchAngle
            // Subtracting half the range centres the sweep, for example searchAngle 90 sweeps from
            // -45 to 45 degrees.
            transform.rotation = Quaternion.Euler(new Vector3(0,0, currentAngle - searchAngle/2)); // Does the camera travel itself
        }
        
    }

    public void Alarm()
    { 
        // The alarm latches, so the camera freezes and spawns its enemies only once.
        if(alarm == false)
        {
            alarm = true; // Stops security camera movement
            // Each further enemy spawns one unit further left of spawnPoint, so they do not
            // overlap.
            for (int i = 0; i < enemySpawn; i++) // While the amount of enemies on screen are less than the amount determined, spawn a new unit and subtract a number to the spawn position of the next one.
                Instantiate(enemy, spawnPoint.position - (Vector3.right * i), Quaternion.Euler(Vector3.zero)); // A security camera can only activate once
           
        }
        
    }
}
