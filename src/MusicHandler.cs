/*
 * Loops two clips on one AudioSource: each time playback stops, Update plays the other clip, and
 * the volume, reset to zero before the first clip starts, eases back toward full.
 */
using UnityEngine;

public class MusicHandler : MonoBehaviour
{
    public AudioSource audioMain;
    public AudioClip audioFirst;
    public AudioClip audioSecond;
    private bool audioSwitch = false;

    void Start()
    {
        audioMain.PlayOneShot(audioFirst);
        audioMain.volume = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (audioMain.isPlaying == false)
        {
            if (audioSwitch == false)
            {
                audioMain.PlayOneShot(audioSecond);
            }
            else
            {
                audioMain.volume = 0;
                audioMain.PlayOneShot(audioFirst);

            }
            audioSwitch = !audioSwitch;
        }

        // Each frame closes 0.5% of the gap to full volume, so the fade-in speed depends on frame
        // rate.
        audioMain.volume = Mathf.Lerp(audioMain.volume, 1, 0.005f);
    }
}
