/*
 * Public enum naming three particle kinds: star, blue particle and smog.
 */
using UnityEngine;

public enum ParticleType {
    STAR,
    BLUE_PARTICLE,
    SMOG
}
