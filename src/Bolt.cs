using UnityEngine;

/// <summary>
/// Beam segment that removes itself almost at once, so each frame's segment lasts about one frame.
/// </summary>
public class Bolt : MonoBehaviour
{
    public float lifeSpan;
    // Start is called before the first frame update
    void Start()
    {
        // The delay is fixed here and ignores lifeSpan.
        Invoke("Death", 0.001f);
    }

    void Death(){
        Destroy(this.gameObject);
    }
}
