/*
 * Orbits a camera when the mouse, or a touch simulated as a mouse, drags inside a screen
 * rectangle. Horizontal drag turns tBase about the up axis, and vertical drag tilts pivot, clamped
 * between 5 and 45 degrees.
 */
using UnityEngine;

public class TCamera : MonoBehaviour {

    public Transform tBase;
    public Transform pivot;

    public float sense;
    float rSense;

    Vector3 lastMousePosition;

    public Rect mRect;
    Rect inputRect;

    void Start()
    {
        Input.simulateMouseWithTouches = true;
    }
	void Update () {
        // inputRect is rebuilt every frame in the editor, whose view can be resized; elsewhere it
        // is built once, on the first frame.
        if (Application.isEditor || inputRect.width == 0)
        {
            // mRect.x and mRect.y act as pixel margins and width and height as screen fractions;
            // e.g. on a 1000-pixel-wide screen with width 1 and x 20, the rect is 960 wide.
            inputRect = new Rect(mRect.x, mRect.y, (Screen.width * mRect.width) - mRect.x * 2, (Screen.height * mRect.height) - mRect.y * 2);
        }

        if (Input.GetMouseButtonDown(0) && RectContainsFixed(inputRect, Input.mousePosition))
        {
            // Pressing inside the rect resets the reference point, so the first drag frame gives a
            // zero delta.
            lastMousePosition = Input.mousePosition;
        }

        if (Input.GetMouseButton(0) && RectContainsFixed(inputRect, Input.mousePosition))
        {
            Vector3 delta = Input.mousePosition - lastMousePosition;
            // Dividing by screen height keeps the rotation per fraction of the screen the same
            // across resolutions.
            rSense = sense / Screen.height;
            float rotationX = delta.x * rSense;
            float rotationY = -delta.y * rSense;

            tBase.Rotate(Vector3.up * rotationX);
            pivot.localRotation = Quaternion.Euler((pivot.localRotation.eulerAngles.x + rotationY > 0) ? (pivot.localRotation.eulerAngles.x + rotationY) : 0, 0, 0);
            pivot.localRotation = Quaternion.Euler(Mathf.Clamp(pivot.localRotation.eulerAngles.x, 5, 45), 0, 0);


            lastMousePosition = Input.mousePosition;
        }
	}

    bool RectContainsFixed(Rect r, Vector3 point)
    {
        // Mouse input counts y from the bottom while the rect is tested from the top, so y is
        // flipped before the test.
        Vector2 pointFixed = new Vector3(point.x, Screen.height - point.y, point.z);
        return r.Contains(pointFixed);
    }
}
