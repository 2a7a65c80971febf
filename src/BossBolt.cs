using UnityEngine;

public class BossBolt : MonoBehaviour
{
    public float lifeSpan;
    // Start is called before the first frame update
    void Start()
    {
        // Lasts 2 s, long enough to stay visible through the cutscene.
        Invoke("Death", 2f);
    }

    void Death(){
        Destroy(this.gameObject);
    }
}
