using UnityEngine;

/// <summary>
/// Moves the platform between its start height and start plus distance at 2 units per second.
/// </summary>
public class PlatformLift : MonoBehaviour
{
    public float distance;
    float yPos;
    float yStart;

    // Start is called before the first frame update
    void Start()
    {
        // PingPong adds 0 to distance on top of this, so the platform only ever moves above its
        // start height.
        yStart = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        //Continuously calculates the change in Y axis 
        yPos = yStart + Mathf.PingPong(Time.time * 2, distance);
        //Sets the position of the platform to the calculated position in Y axis
        transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
    }

}
