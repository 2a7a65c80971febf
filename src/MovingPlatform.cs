using UnityEngine;

/// <summary>
/// Platform sliding between xStart and xStart + distance at one unit per second.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
    public float distance;
    private float xPos;
    private float xStart;
    // Start is called before the first frame update
    void Start()
    {
        xStart = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // Driven by global time, so platforms with equal distance move in step.
        xPos = xStart + Mathf.PingPong(Time.time, distance);
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
    }
}
