/*
 * Level exit. A player entering the trigger starts a fade to black, and the next scene loads once
 * alpha reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public Image fade;
    public float fadeSpeed;
    public int nextlevelIndex;
    private float fadeAmount;
    private bool win;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(win){
            if(fadeAmount < 1){
                // Alpha climbs by fadeSpeed per frame, e.g. 0.05 takes 20 frames.
                fadeAmount += fadeSpeed;
            }else{
                SceneManager.LoadScene(nextlevelIndex);
            }
            fade.color = new Color(0, 0, 0, fadeAmount);
        }
    }

    void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag == "Player"){
            win = true;
        }
    }
}
