/*
 * Menu button handler that starts the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    public void StartGame(){
        SceneManager.LoadScene(1);
    }
}
