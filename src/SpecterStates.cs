/*
 * Declares three specter states; SPAWN comes first and is the default.
 */
using UnityEngine;

enum SpecterStates {
    SPAWN,
    FLY,
    DEATH
}
