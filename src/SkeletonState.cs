/*
 * Declares four skeleton states; DEATH comes first, so it is the default.
 */
using UnityEngine;

enum SkeletonState {
    DEATH,
    ALIVE,
    IDLE_1,
    IDLE_2
}
