/*
 * Credits button handler that restarts from the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public void Replay(){
        SceneManager.LoadScene(0);
    }
}
