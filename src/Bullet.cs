using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Direction sign: 1 moves right, -1 left.
    /// </summary>
    public int dir;
    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate(){
        // Moves 3 units per second; deltaTime in FixedUpdate returns the fixed step.
        transform.Translate(Vector2.right * Time.deltaTime * 3 * dir);
    }

    void OnCollisionEnter2D(Collision2D collision) {
        // Destroyed on any collision, hit or not.
        Destroy(this.gameObject);
    }
}
