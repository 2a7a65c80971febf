/*
 * Player-controlled drone with an energy beam. Tab, only while the hero is grounded, switches
 * control between hero and drone, moving the camera and turning on the drone's collider. Inactive,
 * the drone drifts after the hero and recharges; active, it flies within a 10-unit leash and fires
 * at the crosshair, destroying Enemy or Breakable targets. An empty energy bar forces a 5 s
 * cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Drone : MonoBehaviour
{
    public float droneSpeed;
    public float energyTotal;
    public float energyDrain;
    bool active;
    PlayerController playerScript;
    public GameObject player;
    public GameObject crosshair;
    private Ray2D droneAim;
    public LayerMask droneBeamMask;
    public GameObject bolt;
    private Vector3 boltPos;
    private Vector3 boltDir;
    private float boltAngle;
    private float boltDist;
    private float boltEnergy;
    private float boltcoolDown;
    public Image boltBar;
    public Image boltBarHolder;
    public ParticleSystem smoke;
    public CamFollow camFollow;
    public CircleCollider2D col;
    public TextFlash limitText;
    // Start is called before the first frame update
    void Start()
    {
        active = false;
        playerScript = player.GetComponent<PlayerController>();
        boltEnergy = energyTotal;
    }

    // Update is called once per frame
    void Update()
    {
        // The bar holder sits 100 pixels left of the drone's screen position, and the bar's height
        // is the energy fraction.
        boltBarHolder.transform.position = Camera.main.WorldToScreenPoint(transform.position) + new Vector3(-100, 0, 0);
        boltBar.rectTransform.localScale = new Vector2(1, (boltEnergy/energyTotal));
        if(Input.GetKeyDown(KeyCode.Tab) && playerScript.grounded){
            if(active){
                playerScript.enabled = true;
                camFollow.player = player;
                col.enabled = false;
            }else{
                camFollow.player = this.gameObject;
                col.enabled = true;
            }
            active = !active;
        }
        if(!active){
            if(player != null){
                // Covers 1% of the remaining gap each frame.
                transform.position = Vector3.Lerp(transform.position, player.transform.position, .01f);
            }
            if(boltEnergy < energyTotal){
                // Recharge runs at a quarter of the drain rate; e.g. energyDrain 4 drains 4 per
                // second of firing and refills 1 per second.
                boltEnergy += energyDrain * 0.25f * Time.deltaTime;
            }
        }else{
            // Free flight only within 10 units of the hero, or anywhere once the hero is gone;
            // beyond that the drone is pulled back and the limit text flashes.
            if(player == null || Vector2.Distance(transform.position, player.transform.position) < 10){
                // Normalized so diagonal input is no faster than straight input.
                transform.Translate(new Vector3(Input.GetAxis("HorizontalD"), Input.GetAxis("VerticalD"), 0).normalized * Time.deltaTime * droneSpeed);
                limitText.flashing = false;
            }else{
                transform.Translate((player.transform.position - transform.position).normalized * Time.deltaTime * droneSpeed);
                limitText.flashing = true;
            }
            if(Input.GetKey(KeyCode.Mouse0) && boltEnergy > 0 && boltcoolDown < Time.time){
                boltEnergy -= energyDrain * Time.deltaTime;
                // The beam sprite spans drone to crosshair, centred halfway and turned +90 so its
                // stretched y axis lies along the shot.
                boltPos = transform.position + (crosshair.transform.position - transform.position) / 2;
                boltDir = crosshair.transform.position - transform.position;
                boltAngle = Mathf.Atan2(boltDir.y, boltDir.x) * Mathf.Rad2Deg;
                boltAngle += 90;
                boltDist = Vector2.Distance(transform.position, crosshair.transform.position);
                GameObject shaft = Instantiate(bolt, boltPos, Quaternion.AngleAxis(boltAngle, Vector3.forward));
                shaft.transform.localScale = new Vector3(.01f, boltDist * 0.013f, 1);
                droneAim = new Ray2D(transform.position, crosshair.transform.position - transform.position);
                // The ray stops at the crosshair and is filtered by droneBeamMask, so targets past
                // the cursor or on other layers are not hit.
                RaycastHit2D beamHit = Physics2D.Raycast(droneAim.origin, droneAim.direction, Vector2.Distance(transform.position, crosshair.transform.position), droneBeamMask);
                if(beamHit){
                    if(beamHit.collider.tag == "Enemy" || beamHit.collider.tag == "Breakable"){
                        Destroy(beamHit.collider.gameObject);
                        // Each destroyed target costs 3 energy on top of the per-second drain.
                        boltEnergy -= 3;
                    }
                }
                // Below 0.1 energy the beam locks out for 5 s and smoke plays; recharge continues
                // during the lockout through the branch below.
                if(boltEnergy < 0.1f){
                    boltEnergy = 0;
                    boltcoolDown = Time.time + 5;
                    smoke.Play();
                }
            }else{
                 if(boltEnergy < energyTotal){
                boltEnergy += energyDrain * 0.25f * Time.deltaTime;
                }
            }
        }
    }
}
