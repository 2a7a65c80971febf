using UnityEngine;

/// <summary>
/// Bobs vertically between yStart and yStart + distance at one unit per second.
/// </summary>
public class BossFloat : MonoBehaviour
{
    public float distance;
    private float yPos;
    private float yStart;
    private float xPos;
    private float xStart;
    // Start is called before the first frame update
    void Start()
    {
        yStart = transform.position.y;
        xStart = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // x is kept, so only vertical motion is driven here.
        yPos = yStart + Mathf.PingPong(Time.time, distance);
        transform.position = new Vector3(transform.position.x, yPos, transform.position.z);
    }
}
