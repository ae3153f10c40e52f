using UnityEngine;

/// <summary>
/// Lets the player draw shapes; playerCTRL turns it off when a level ends.
/// </summary>
public class DrawingManager : MonoBehaviour
{
}
