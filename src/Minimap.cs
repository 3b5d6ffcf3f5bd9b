/*
 * Places a minimap camera in a square screen rectangle and sets it active according to
 * minimaps_enabled, which starts false.
 */
using UnityEngine;

public class Minimap : MonoBehaviour
{
    private bool minimaps_enabled = false;

    public Camera cam;

    public Vector2 position;
    Vector2 rPosition;
    public float size;
    float rSize;

    Rect r;

    void Start()
    {
        RecalculateScreenPositions();
        cam.pixelRect = r;
        cam.gameObject.SetActive(minimaps_enabled);
    }
    void Update()
    {

    }

    void RecalculateScreenPositions()
    {
        // position and size are fractions of the shorter screen side, and y counts from the top;
        // e.g. at 1920x1080 a size of 0.2 gives a 216-pixel square.
        rPosition = position * Mathf.Min(Screen.width, Screen.height);
        rSize = size * Mathf.Min(Screen.width, Screen.height);
        r = new Rect(
                rPosition.x - rSize / 2, Screen.height - rPosition.y - rSize / 2,
                rSize, rSize);
    }
}
