/*
 * Enemy that patrols from its start x to distance units to the right at a random speed and drops a
 * bomb at one end. It vanishes when the player touches it.
 */
using UnityEngine;

public class Dino : MonoBehaviour
{
    public float distance;
    public GameObject bomb;
    private float xPos;
    private float xStart;
    private float speed;
    private float bombCoolDown;
    public bool left;
    // Start is called before the first frame update
    void Start()
    {
        xStart = transform.position.x;
        // Speed is chosen once in 0.5-2; e.g. speed 1 with distance 4 reaches the right end at 4 s
        // and every 8 s after.
        speed = Random.Range(0.5f, 2);
    }

    // Update is called once per frame
    void Update()
    {
        xPos = xStart + Mathf.PingPong(Time.time * speed, distance);
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
        if(left){
            if(Mathf.Abs((xStart + distance) - xPos) < 0.1f && Time.time > bombCoolDown){
                Instantiate(bomb, transform.position, transform.rotation);
                // The 2 s cooldown stops one pass through the 0.1-unit window from dropping
                // several bombs.
                bombCoolDown = Time.time + 2;
            }
        }else{
            if(Mathf.Abs(xPos - xStart) < .1f && Time.time > bombCoolDown){
                Instantiate(bomb, transform.position, transform.rotation);
                bombCoolDown = Time.time + 2;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision){
        if(collision.tag == "Player"){
            Destroy(this.gameObject);
        }
    }
}
