/*
 * Loops boss music in four parts (intro, main, solo, end). It starts 2 s after the scene begins
 * and queues the next clip each time the source goes quiet.
 */
using UnityEngine;

public class BossMusicController : MonoBehaviour
{
    public AudioSource mainAudio;
    public AudioClip intro;
    public AudioClip main;
    public AudioClip solo;
    public AudioClip end;
    private int musicSwitch;
    // Start is called before the first frame update
    void Start(){
        Invoke("StartBossMusic", 2);
        // -1 keeps Update idle until StartBossMusic sets it to 0.
        musicSwitch = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if(musicSwitch != -1){
            if(!mainAudio.isPlaying){
                if(musicSwitch == 0){
                    // Each intro drops the volume to 0.2; the lerp below then closes 0.5% of the
                    // gap to 1 per frame.
                    mainAudio.volume = 0.2f;
                    mainAudio.PlayOneShot(intro);
                }else if(musicSwitch == 1){
                    mainAudio.PlayOneShot (main);
                }else if(musicSwitch == 2){
                    mainAudio.PlayOneShot (solo);
                }else if(musicSwitch == 3){
                    mainAudio.PlayOneShot (end);
                }
                // After the end clip the cycle returns to the intro.
                if(musicSwitch == 3){
                    musicSwitch = 0;
                }else{
                    musicSwitch++;
                }
            }
            mainAudio.volume = Mathf.Lerp(mainAudio.volume, 1, 0.005f);
        }
    }

    void StartBossMusic(){
        musicSwitch = 0;
    }
}
