using UnityEngine;

/// <summary>
/// Spinning fan pushing the player left, harder closer in.
/// </summary>
public class Fan : MonoBehaviour
{
    Rigidbody2D rig;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.right * Time.deltaTime * 1000);
    }

    void OnTriggerEnter2D(Collider2D collision){
        if(collision.tag == "Player"){
            // Only the player's body is kept; until it leaves, later stays push it even if another
            // collider is present.
            rig = collision.GetComponent<Rigidbody2D>();
        }
    }

    void OnTriggerExit2D(Collider2D collision){
        if(collision.tag == "Player"){
            rig = null;
        }
    }

    void OnTriggerStay2D(Collider2D collision){
        if(rig != null){
            // Force is 5 divided by distance: 2.5 at 2 units, rising without limit as distance
            // nears zero.
            rig.AddForce(Vector3.left * 5 * (1/Vector2.Distance(rig.transform.position, transform.position)));
        }
    }
}
