using UnityEngine;

/// <summary>
/// GameplayManager turns this level on and places the player at startPosition.
/// </summary>
public class Level : MonoBehaviour
{

    public Transform    startPosition;                        // Transform for the initial position of player
}
