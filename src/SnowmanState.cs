/*
 * Declares snowman states; WALK comes first, so a new SnowMan starts walking.
 */
using UnityEngine;

public enum SnowmanState {
    WALK,
    STAND,
    DEATH
}
