using UnityEngine;

/// <summary>
/// Phases of the bee controller's spawning cycle.
/// </summary>
enum BeeControllerStates {
    IDLE,
    SPAWN,
    SPAWN_END
}
