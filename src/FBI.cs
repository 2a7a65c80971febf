/*
 * Enemy that waits idle until the player comes within reach. It then walks toward the player's x
 * every frame and, while in reach and with no trigger overlapping it, fires a bullet the way it
 * faces at most once per second.
 */
using UnityEngine;

public class FBI : MonoBehaviour
{
    public GameObject player;
    public GameObject bullet;
    public float speed;
    public float reach;
    public Animator anim;
    private bool right;
    private bool idle;
    private bool noseRoom;
    private float delay;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        anim = GetComponent<Animator>();
        idle = true;
        noseRoom = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(player != null && !idle){
            if(player.transform.position.x - transform.position.x > 0){
                transform.Translate(Vector2.right * Time.deltaTime * speed);
                anim.SetBool("Right", true);
                right = true;
            }else{
                transform.Translate(Vector2.right * Time.deltaTime * -speed);
                anim.SetBool("Right", false);
                right = false;
            }
            if(Vector2.Distance(player.transform.position, transform.position) < reach && Time.time > delay && noseRoom){
                if(right){
                    // The bullet spawns 0.2 units ahead and gets dir +1 or -1 so it flies the way
                    // the agent faces.
                    GameObject bulletObj = Instantiate(bullet, transform.position + Vector3.right * .2f, transform.rotation);
                    bulletObj.GetComponent<Bullet>().dir = 1;
                }else{
                    GameObject bulletObj = Instantiate(bullet, transform.position - Vector3.right * .2f, transform.rotation);
                    bulletObj.GetComponent<Bullet>().dir = -1;
                }
                delay = Time.time + 1;
            }
        }
        
        if(player != null && Vector2.Distance(transform.position, player.transform.position) < reach){
            // Once idle is false nothing here sets it back, so the agent keeps chasing after the
            // player leaves reach; the Idle trigger fires each frame the player is within reach.
            idle = false;
            anim.SetTrigger("Idle");
        }
    }

    void OnTriggerStay2D(Collider2D collision){
        // Any trigger overlap blocks shooting, and any exit allows it again.
        noseRoom = false;
    }

    void OnTriggerExit2D(Collider2D collision){
        noseRoom = true;
    }
}
