using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks its text while flashing, shown for the first half of each second; hidden otherwise.
/// </summary>
public class TextFlash : MonoBehaviour
{
    public Text text;
    public bool flashing;

    // Update is called once per frame
    void Update()
    {
        text.enabled = flashing && Time.time % 1 < 0.5f;
    }
}
