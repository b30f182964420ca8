using UnityEngine;

/// <summary>
/// Follows the target from one of a few fixed views. UserPrefs.currentCameraControl is the 1-based
/// view, so the choice lasts across levels and restarts.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public Transform target;

    // Each view's place in the target's own space, and its downward tilt in degrees.
    static readonly Vector3[] viewOffsets = {
        new Vector3(0f, 2.5f, -6f),
        new Vector3(0f, 4f, -10f),
        new Vector3(0f, 1.2f, 0.5f)
    };
    static readonly float[] viewTilts = { 10f, 15f, 0f };

    //Put the camera at the current view at once
    public void Initialize()
    {
        LateUpdate();
    }

    void LateUpdate()
    {
        if (target == null)
            return;

        int view = UserPrefs.currentCameraControl - 1;
        transform.position = target.position + target.rotation * viewOffsets[view];
        transform.rotation = target.rotation * Quaternion.Euler(viewTilts[view], 0f, 0f);
    }

    //Step to the next view, back to the first after the last, and save the choice
    public void ChangeCameraAngles()
    {
        UserPrefs.currentCameraControl = UserPrefs.currentCameraControl % viewOffsets.Length + 1;
        UserPrefs.Save();
        LateUpdate();
    }
}
