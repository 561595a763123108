using UnityEngine;

/// <summary>
/// Gameplay state. VehicalController sets these flags when the bus touches a mission or finish
/// trigger.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static bool MissionComplete, GameOverTrigger;
}
