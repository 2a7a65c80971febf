/*
 * Enemy that swims back and forth along x. While the player is in range and no more than 0.5 units
 * above it, it draws a laser to the player and drains health every frame.
 */
using UnityEngine;

public class LaserShark : MonoBehaviour
{
    public float swimDistance;
    public float targetRange;
    public GameObject player;
    public PlayerController playerController;
    private float xPos;
    private float xStart;
    public LayerMask boltBeamMask;
    public GameObject bolt;
    private Vector3 boltPos;
    private Vector3 boltDir;
    private float boltAngle;
    private float boltDist;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        playerController = player.GetComponent<PlayerController>();
        xStart = transform.position.x;
    }

    void Update(){
        // The height check has no lower limit, so a player anywhere below within targetRange is
        // targeted.
        if(player != null && Vector2.Distance(player.transform.position, transform.position) < targetRange && player.transform.position.y - transform.position.y < 0.5f){
            boltPos = transform.position + (player.transform.position - transform.position) / 2;
            boltDir = player.transform.position - transform.position;
            boltAngle = Mathf.Atan2(boltDir.y, boltDir.x) * Mathf.Rad2Deg;
            boltAngle += 90;
            boltDist = Vector2.Distance(transform.position, player.transform.position);
            // The beam sprite spans shark to player, centred halfway and turned +90 so its
            // stretched y axis follows the line.
            GameObject shaft = Instantiate(bolt, boltPos, Quaternion.AngleAxis(boltAngle, Vector3.forward));
            shaft.transform.localScale = new Vector3(.01f, boltDist * 0.013f, 1);
            // Costs 0.5 health per frame in contact.
            playerController.playerhealth -= .5f;
            playerController.CalculateHealth();
        }
        // Moves 1 unit per second, swimDistance out and then back.
        xPos = xStart + Mathf.PingPong(Time.time, swimDistance);
        transform.position = new Vector3(xPos, transform.position.y, transform.position.z);
    }
}
