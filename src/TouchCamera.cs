/*
 * Pans, rotates and pinch-zooms an orthographic camera from touches. oldTouchPositions keeps the
 * previous frame's touches. A null second slot means single-touch mode. Whenever the touch count
 * changes, the first frame only records a new baseline, so the camera does not jump.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    /// <summary>
    /// Nullable slots mark "no baseline yet" for each finger.
    /// </summary>
    Vector2?[] oldTouchPositions = {
        null,
        null
    };
    Vector2 oldTouchVector;
    float oldTouchDistance;
    Camera cam;

    void OnEnable()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        // Tries to fetch the camera again and skips this frame.
        if (cam == null)
        {
            cam = GetComponent<Camera>();
            return;
        }
        if (Input.touchCount == 0)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        } else if (Input.touchCount == 1)
        {
            // A new single touch, or the end of a two-finger gesture, resets the baseline without
            // moving.
            if (oldTouchPositions[0] == null
            || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = Input.GetTouch(0).position;

                // Converts a pixel delta to world units. The orthographic size is half the view
                // height. Example: size 5 and pixelHeight 1000 turn a 100-pixel drag into 100 * 5
                // / 1000 * 2 = 1 unit, against the finger's direction, so the scene follows the
                // finger.
                transform.position += transform.TransformDirection((Vector3)((oldTouchPositions[0] - newTouchPosition) * cam.orthographicSize / cam.pixelHeight * 2f));

                oldTouchPositions[0] = newTouchPosition;
            }
        }
        else
        {
            // First two-finger frame: it only records the baseline.
            if (oldTouchPositions[1] == null)
            {
                oldTouchPositions[0] = Input.GetTouch(0).position;
                oldTouchPositions[1] = Input.GetTouch(1).position;
                oldTouchVector = (Vector2)(oldTouchPositions[0] - oldTouchPositions[1]);
                oldTouchDistance = oldTouchVector.magnitude;
            }
            else
            {
                Vector2 screen = new Vector2(cam.pixelWidth, cam.pixelHeight);

                Vector2[] newTouchPositions = {
                    Input.GetTouch(0).position,
                    Input.GetTouch(1).position
                };
                Vector2 newTouchVector = newTouchPositions[0] - newTouchPositions[1];
                float newTouchDistance = newTouchVector.magnitude;

                // Moves to the old finger midpoint, rotates and zooms there, then moves back by
                // the new midpoint's offset. This keeps the world point under the fingers fixed.
                transform.position += transform.TransformDirection((Vector3)(((oldTouchPositions[0] + oldTouchPositions[1] - screen) * cam.orthographicSize / screen.y)));
                // The 2D cross product over both lengths is the sine of the signed angle between
                // the finger vectors. It is clamped against rounding errors and converted to
                // degrees.
                transform.localRotation *= Quaternion.Euler(new Vector3(0, 0, Mathf.Asin(Mathf.Clamp((oldTouchVector.y * newTouchVector.x - oldTouchVector.x * newTouchVector.y) / oldTouchDistance / newTouchDistance, -1, 1)) / Mathf.PI * 180));
                // Example: fingers spreading from 200 to 400 pixels apart halve the size, which
                // zooms in twice.
                cam.orthographicSize *= oldTouchDistance / newTouchDistance;
                transform.position -= transform.TransformDirection((newTouchPositions[0] + newTouchPositions[1] - screen) * cam.orthographicSize / screen.y);

                oldTouchPositions[0] = newTouchPositions[0];
                oldTouchPositions[1] = newTouchPositions[1];
                oldTouchVector = newTouchVector;
                oldTouchDistance = newTouchDistance;
            }
        }
    }
}
