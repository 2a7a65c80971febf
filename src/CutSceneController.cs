/*
 * Timed cutscene. Start schedules four events: a boss beam at 2 s, a camera zoom on the player at
 * 5 s, the bot's fall at 7 s and a fade to the next scene at 12 s. Each event only spawns once or
 * sets a flag, and Update applies the flagged effects every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CutSceneController : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject player;
    public GameObject bossBolt;
    public Rigidbody2D botBody;
    public Animator botAnim;
    public ParticleSystem botSystem;
    public Image fade;
    public float fadeSpeed;
    public int nextlevelIndex;
    bool zoom;
    bool botDie;
    bool end;
    float fadeAmount;
    Vector2 camPos;
    public Transform bossBoltTransform;
    // Start is called before the first frame update
    void Start()
    {
        camPos = mainCamera.transform.position;
        Invoke("FireBossBeam", 2);
        Invoke("CameraZoom", 5);
        Invoke("BotDeath", 7);
        Invoke("EndScene", 12);
    }

    // Update is called once per frame
    void Update()
    {
        if(zoom){
            // The camera closes a share of the gap each frame (Time.deltaTime*2), so it eases in
            // with no fixed end; z stays at -10.
            camPos = Vector2.Lerp(camPos, player.transform.position, Time.deltaTime * 2);
            mainCamera.transform.position = new Vector3(camPos.x, camPos.y, -10);
            mainCamera.orthographicSize = Mathf.Lerp(mainCamera.orthographicSize, 1, Time.deltaTime * 2);
        }
        if(botDie){
            botBody.gravityScale = 1;
            botAnim.enabled = false;
            botSystem.loop = true;
        }
        if(end){
            if(fadeAmount < 1){
                // Per-frame alpha step; the scene loads once alpha reaches 1.
                fadeAmount += fadeSpeed;
            }else{
                SceneManager.LoadScene(nextlevelIndex);
            }
            fade.color = new Color(0, 0, 0, fadeAmount);
        }
    }

    void CameraZoom(){
        zoom = true;
    }

    void BotDeath(){
        botSystem.Play();
        botDie = true;
    }

    void EndScene(){
        end = true;
    }

    void FireBossBeam(){
        GameObject beam = Instantiate(bossBolt, bossBoltTransform.position, bossBoltTransform.rotation);
        // Copies the marker's scale so the beam's size is set in the scene.
        beam.transform.localScale = bossBoltTransform.localScale;
    }
}
