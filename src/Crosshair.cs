using UnityEngine;

public class Crosshair : MonoBehaviour
{
    public Camera mainCamera;
    Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Uses Camera.main, not the mainCamera field.
        pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // z is zeroed so the crosshair lies on the 2D plane, not at the camera's depth.
        transform.position = new Vector3(pos.x, pos.y, 0);
    }
}
