/*
 * Declares two two-value enums naming dog nod and weight states.
 */
using UnityEngine;

enum DogNodStates {
    NOT_IN_NOD,
    NOD_BEGIN
}

enum DogStates {
    PUT_ON_WEIGHT,
    NO_PUT_ON_WEIGHT
}
