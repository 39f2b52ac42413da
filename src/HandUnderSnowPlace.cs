/*
 * Empty marker type; its objects serve as places where hands spawn.
 */
using UnityEngine;

public class HandUnderSnowPlace : MonoBehaviour
{
}
