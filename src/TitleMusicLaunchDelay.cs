using UnityEngine;

/*
 * CLASS         :  TitleMusicLaunchDelay
 * DESCRIPTION   :  This class provides an object that provides a function denerted to (TitleMusicStart) which plays the titlescreen audio tracks
 *                  after a 1 second delay. This is to allow the title graphics to appear before the audio starts.
*/
public class TitleMusicLaunchDelay : MonoBehaviour
{

    public AudioSource TitleTrack1;
    public AudioSource TitleTrack2;

    // Start is called before the first frame update
    void Start()
    {
        // This function call ensures that the title audio tracks are played after a 1 second delay,
        // using the local function (TitleMusicStart).
        Invoke("TitleMusicStart", 1f);
    }

    /*
     * FUNCTION      : TitleMusicStart()
     * DESCRIPTION   : This function starts the playback of the title's background tracks.
     * PARAMETERS    : No parameters
     * RETURNS       : void
     */
    void TitleMusicStart()
    {
        // Both sources start in the same call, so the two tracks begin in step.
        TitleTrack1.Play(); // Start Track 1.
        TitleTrack2.Play(); // Start Track 2.
    }

}
