/*
 * Declares four gramophone phases, numbered from zero in declaration order.
 */
using UnityEngine;

enum GramophoneStates {
    GRAMOPHONE_FADE_IN,
    GRAMOPHONE_PLAY,
    GRAMOPHONE_STANDS,
    GRAMOPHONE_FADE_OUT
}
