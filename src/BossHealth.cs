using UnityEngine;

/// <summary>
/// Weak point with index id; only the part matching the current stage can be hit.
/// </summary>
public class BossHealth : MonoBehaviour
{
    public Boss boss;
    public BossFloat bossFloat;
    public SpriteRenderer rend;
    public Sprite deadFace;
    public Rigidbody2D rig;
    public int id;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collision){
        // Checking the stage stops one touch from advancing several stages, since Damage bumps the
        // stage.
        if(boss.stage == id && collision.tag == "Player"){
            boss.Damage();
            rend.sprite = deadFace;
            bossFloat.enabled = false;
            // Freeing constraints lets the defeated part fall under physics once floating stops.
            rig.constraints = RigidbodyConstraints2D.None;
        }
    }
}
