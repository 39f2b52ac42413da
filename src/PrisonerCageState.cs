using UnityEngine;

/// <summary>
/// Stages of a prisoner cage from hanging to fading out.
/// </summary>
public enum PrisonerCageState {
    HANG,
    FALLED,
    FADEOUT
}
