/*
 * Declares six eclipse phases, numbered from zero in declaration order.
 */
using UnityEngine;

enum EclipseStates {
    NOT_ECLIPSE,
    ECLIPSE_START,
    IN_ECLIPSE,
    IN_ECLIPSE_AND_HITABLE,
    ECLIPSE_END,
    MOON_FALLS
}
