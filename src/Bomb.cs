/*
 * Thrown bomb. On start it flings itself toward the object named Player with an upward lift and
 * lights its fuse; with no player it stays inert. When it goes off it hurts a nearby player,
 * shakes the camera, leaves a ghost effect and removes itself.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    public Rigidbody2D rig;
    public GameObject player;
    public GameObject ghost;
    public CamFollow camShaker;
    public float radius;
    public float fuse;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        if(player != null){
            camShaker = GameObject.Find("Main Camera").GetComponent<CamFollow>();
            // Example: a player 4 units to the right on the same level gives (4,2), which
            // normalizes to about (0.89,0.45), so the force is about (179,89).
            rig.AddForce((player.transform.position - transform.position + Vector3.up * 2).normalized * 200f);
            Invoke("Boom", fuse);
        }
    }

    void Boom(){
        // Costs 20 health only inside radius.
        if(player != null && Vector2.Distance(transform.position, player.transform.position) < radius){
            player.GetComponent<PlayerController>().playerhealth -= 20;
            player.GetComponent<PlayerController>().CalculateHealth();
        }
        camShaker.CameraShake();
        Instantiate(ghost, transform.position, transform.rotation);
        Destroy(this.gameObject);
    }
}
