/*
 * Empty marker that lets AlienPressTrigger find the plunger object by type.
 */
using UnityEngine;
public class DinamitTrigger : MonoBehaviour {
}
