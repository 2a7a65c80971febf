using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays for 5 s, then fades and loads nextlevelIndex.
/// </summary>
public class EndCutscene : MonoBehaviour
{
    public Image fade;
    public int nextlevelIndex;
    private bool win;
    /// <summary>
    /// Public, so a starting alpha set in the editor shortens the fade.
    /// </summary>
    public float fadeAmount;
    public float fadeSpeed;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Win", 5f);
    }

    // Update is called once per frame
    void Update()
    {
        if(win){
            if(fadeAmount < 1){
                // Grows by fadeSpeed per frame; frame rate sets the length.
                fadeAmount += fadeSpeed;
            }else{
                SceneManager.LoadScene(nextlevelIndex);
            }
            fade.color = new Color(0, 0, 0, fadeAmount);
        }
    }

    void Win(){
        win = true;
    }
}
