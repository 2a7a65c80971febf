/*
 * Three-stage boss fight driven by the stage counter, which only Damage raises. Stage 0 sweeps a
 * beam, stage 1 drops twin thunder columns, and stage 2 runs both with the beam fired from the
 * scar. Stage 3 fades the screen to black and loads the next scene. Each attack alternates 2.5 s
 * of per-frame damage with 5 s of rest, and the health bar shrinks by thirds as stages pass.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Boss : MonoBehaviour
{
    public Image healthBar;
    public GameObject player;
    public PlayerController playerController;
    public int stage;
    public Transform scarPos;
    public GameObject pinky;
    public GameObject hatty;
    public GameObject scar;
    public Transform targetPos;
    public Transform raycastPos;
    public Transform beamOrigin;
    private Ray2D boltAim;
    public LayerMask boltBeamMask;
    public GameObject bolt;
    private Vector3 boltPos;
    private Vector3 boltDir;
    private float boltAngle;
    private float boltDist;
    private float xPos;
    private float xStart;
    private bool beaming;
    private float beamDelay;
    private float beamTime;
    public Transform topLeft;
    public Transform topRight;
    public Transform bottomLeft;
    public Transform bottomRight;
    private bool thundering;
    private Ray2D thunderAimLeft;
    private Ray2D thunderAimRight;
    private float thunderDelay;
    private float thunderTime;
    public Image fade;
    public float fadeSpeed;
    public int nextlevelIndex;
    private float fadeAmount;
    private bool win;
    float distance = 30;

    // Start is called before the first frame update
    void Start()
    {
        // Already due, so the first beam volley starts on the next frame of stage 0.
        beamDelay = Time.time;
        // Starts false with no delay due, so the first 2.5 s volley starts as soon as stage 1
        // begins, then runs on its own 2.5 s on, 5 s off cycle.
        thundering = false;
        player = GameObject.Find("Player");
        playerController = player.GetComponent<PlayerController>();
        // Left edge of the beam sweep; the aim point ping-pongs up to 30 units right of it.
        xStart = raycastPos.position.x;
    }
    void Update(){
        if(stage == 3){
            // Alpha rises by fadeSpeed each frame, e.g. 0.02 reaches 1 after 50 frames, and then
            // the next scene loads.
            if(fadeAmount < 1){
                fadeAmount += fadeSpeed;
            }else{
                SceneManager.LoadScene(nextlevelIndex);
            }
            fade.color = new Color(0, 0, 0, fadeAmount);
        }
        if(stage == 0 || stage == 2){
            if(stage == 2){
                // In stage 2 the beam follows the scar object every frame.
                beamOrigin.position = scarPos.position;
            }
            if(!beaming){
                if(beamDelay < Time.time){
                    beaming = true;
                    beamTime = Time.time + 2.5f;
                }
            }else{
                // The sprite runs from the origin to last frame's hit point and is centred halfway
                // because it scales about its middle; e.g. origin (0,0) and target (0,-10) give
                // angle -90+90=0 and a length scale of 10*0.013=0.13.
                boltPos = beamOrigin.position + (targetPos.position - beamOrigin.position) / 2;
                boltDir = targetPos.position - beamOrigin.position;
                boltAngle = Mathf.Atan2(boltDir.y, boltDir.x) * Mathf.Rad2Deg;
                // Adding 90 lays the sprite's stretched local y axis along the origin-target line.
                boltAngle += 90;
                boltDist = Vector2.Distance(beamOrigin.position, targetPos.position);
                GameObject shaft = Instantiate(bolt, boltPos, Quaternion.AngleAxis(boltAngle, Vector3.forward));
                shaft.transform.localScale = new Vector3(.1f, boltDist * 0.013f, 1);
                // Sweeps at 20 units per second, 30 units out and back in 3 s.
                xPos = xStart + Mathf.PingPong(Time.time * 20, distance);
                raycastPos.position = new Vector3(xPos, raycastPos.position.y, raycastPos.position.z);
                boltAim = new Ray2D(beamOrigin.position, raycastPos.position - beamOrigin.position);
                // The ray has no mask, so the first collider of any layer stops it and becomes the
                // next frame's beam end.
                RaycastHit2D beamHit = Physics2D.Raycast(boltAim.origin, boltAim.direction);
                if(beamHit){
                    targetPos.position = beamHit.point;
                    if(beamHit.collider.tag == "Player"){
                        // Costs 5 health for every frame the ray hits the player.
                        playerController.playerhealth -= 5;
                        playerController.CalculateHealth();
                    }
                }
                // Ends the volley and rests 5 s before the next one.
                if(Time.time > beamTime){
                    beaming = false;
                    beamDelay = Time.time + 5;
                }
            }
        }
        if(stage == 1 || stage == 2){
            if(!thundering){
                if(thunderDelay < Time.time){
                    thundering = true;
                    thunderTime = Time.time + 2.5f;
                }
            }else{
                // Both columns are drawn and tested every frame of a volley, and each costs 1
                // health per frame it hits.
                GameObject boltLeft = Instantiate(bolt, topLeft.position, topLeft.rotation);
                boltLeft.transform.localScale = new Vector3(.1f, .15f, 1);
                GameObject boltRight = Instantiate(bolt, topRight.position, topRight.rotation);
                boltRight.transform.localScale = new Vector3(.1f, .15f, 1);
                // The rays point straight down from the bottom markers, so the player is hit only
                // when it is the first collider below.
                thunderAimLeft = new Ray2D(bottomLeft.position, Vector3.down);
                RaycastHit2D thunderHitLeft = Physics2D.Raycast(thunderAimLeft.origin, thunderAimLeft.direction);
                if(thunderHitLeft){
                    if(thunderHitLeft.collider.tag == "Player"){
                        playerController.playerhealth -= 1;
                        playerController.CalculateHealth();
                    }
                }
                thunderAimRight = new Ray2D(bottomRight.position, Vector3.down);
                RaycastHit2D thunderHitRight = Physics2D.Raycast(thunderAimRight.origin, thunderAimRight.direction);
                if(thunderHitRight){
                    if(thunderHitRight.collider.tag == "Player"){
                        playerController.playerhealth -= 1;
                        playerController.CalculateHealth();
                    }
                }
                if(Time.time > thunderTime){
                    thundering = false;
                    thunderDelay = Time.time + 5f;
                }
            }
        }
        if(stage == 1){
            // Stage 0 keeps the bar's scene scale; later stages set it to two thirds, one third,
            // then nothing.
            healthBar.transform.localScale = new Vector3(2f/3f, 1, 1);
        }
        if(stage == 2){
            healthBar.transform.localScale = new Vector3(1f/3f, 1, 1);
        }
        if(stage == 3){
            healthBar.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Called by a BossHealth part when the player touches the part whose id matches the current
    /// stage.
    /// </summary>
    public void Damage(){
        stage++;
    }
}
