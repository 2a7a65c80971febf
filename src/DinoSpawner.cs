/*
 * Keeps one dino alive: when the current one is gone it waits spawnTime, spawns another and hands
 * it the patrol distance and side.
 */
using UnityEngine;

public class DinoSpawner : MonoBehaviour
{
    public GameObject dino;
    public GameObject newDino;
    public float spawnTime;
    private bool inneedofdino;
    public Transform spawnPoint;
    public float distance;
    public bool left;
    // Start is called before the first frame update
    void Start()
    {
        inneedofdino = true;
    }

    // Update is called once per frame
    void Update()
    {
        if((dino == null) && inneedofdino){
            // Cleared before scheduling, so the spawn is queued once rather than every frame until
            // it happens.
            inneedofdino = false;
            Invoke("SpawnDino", spawnTime);
        }
    }

    void SpawnDino(){
        dino = Instantiate(newDino, spawnPoint.position, spawnPoint.rotation);
        dino.GetComponent<Dino>().distance = distance;
        dino.GetComponent<Dino>().left = left;
        inneedofdino = true;
    }
}
