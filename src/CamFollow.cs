using UnityEngine;

/// <summary>
/// Follows the player each frame and adds a random shake for duration seconds after CameraShake.
/// </summary>
public class CamFollow : MonoBehaviour
{
    public GameObject player;
    public float threshold;
    public float thresholdY;
    float offsetX;
    float offsetY;
    float shakeTime;
    public float intensity;
    public float duration;
    public Vector3 center;

    // Start is called before the first frame update
    void Start()
    {
        // Snap-back position is the camera's starting point, then the player's while one is
        // followed.
        center = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if(player!=null){
            // Re-centered on the player first, so shake offsets do not add up from frame to frame.
            transform.position = new Vector3(player.transform.position.x, player.transform.position.y, transform.position.z);
            center = transform.position;
        }
        if(Time.time < shakeTime){
            offsetX = Random.Range(-.1f * intensity, .1f * intensity);
            offsetY = Random.Range(-.1f * intensity, .1f * intensity);
            transform.position = new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, transform.position.z);
        }else if(Time.time < shakeTime + .2f){
            transform.position = center;
        }
    }

    public void CameraShake(){
        // Calling again during a shake restarts the full duration.
        shakeTime = Time.time + duration;
    }
}
