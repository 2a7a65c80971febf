using UnityEngine;

public class PlayerController : MonoBehaviour
{
    //Variables handling movement functionality (local variables, free to change names for particular game instance)
    public float playerspeed;
    public Rigidbody2D playerrigidbody;
    public float jumpforce;
    public bool grounded;
    public Animator anim;

    //Variables handling health functionality
    public float playerhealth;
    public UnityEngine.UI.Image healthStar;


    void Start()
    {
        //Sets player health to full on scene start/player spawn
        playerhealth = 100f;
    }

    void Update()
    {
        //Player continuously moves in direction of movement axis from keyboard
        transform.Translate(new Vector3(playerspeed * Input.GetAxis("Horizontal"), 0f, 0f) * Time.deltaTime);

        //Player input sets value for running animation state (v.s.)
        anim.SetFloat("Speed", (Input.GetAxis("Horizontal") * playerspeed));

        //Associate jump functionality with Spacebar key (v.s.)
        if (Input.GetKeyDown(KeyCode.Space) & grounded == true) {
            //Plus additional functionality of allowing for single jump only
            //Player is capable of jump once, until marked as grounded (v.s.)
            playerrigidbody.AddForce(Vector3.up * jumpforce);
            // Stays false until a collision with a "Platform" object, which limits the player to
            // one jump per landing.
            grounded = false;

        }

        //Associate tab key with force termination of player object's script (disabling script)
        if (Input.GetKeyDown(KeyCode.Tab) && grounded == true)
        {
            // Disabling this script stops all input handling; collisions still arrive, since Unity
            // sends them to disabled scripts.
            this.enabled = false;
        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        //Function for damage gameplay mechanics 
        //			--Player's health drops when player runs into an enemy object--
        if (collision.collider.tag == "Enemy")
        {
            //Player's health goes down by 10 every applicable collision event
            playerhealth -= 10f;
            // Every new contact with an "Enemy" costs 10, so ten separate hits from 100 destroy
            // the player.
            CalculateHealth();
        }

        //Function for allowing player to jump once, when touching a platform
        if (collision.collider.tag == "Platform")
        {
            //Changes state of geounded to allow jump animation state, and jump mechanic (functionality)
            grounded = true;
        }
    }

    public void CalculateHealth()
    {
        //Checks and updates the Player's health bar (UI) (v.s.)
        healthStar.fillAmount = playerhealth / 100;

        // Uses <= so a negative total after several hits still counts as death.
        if (playerhealth <= 0)
        {
            //Destroys the player gameobject and any its components, on the event of the player dying
            //(v.s.)
            Destroy(gameObject);
        }
    }
}
