using UnityEngine;

/// <summary>
/// One-second effect left by an exploded bomb.
/// </summary>
public class Ghost : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removed after 1 s.
        Invoke("Death", 1f);
    }

    void Death(){
        Destroy(this.gameObject);
    }
}
