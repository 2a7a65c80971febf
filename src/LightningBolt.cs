using UnityEngine;

/// <summary>
/// Gives each bolt its own shader seed so spawned bolts do not flicker alike.
/// </summary>
public class LightningBolt : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Accessing material makes a per-renderer copy, so the seed leaves the shared material
        // alone.
        Material material = GetComponent<Renderer>().material;
        // Seed is a random value in the range 0 to 1000.
        material.SetFloat("_StartSeed", Random.value * 1000f);
        GetComponent<Renderer>().material = material;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
