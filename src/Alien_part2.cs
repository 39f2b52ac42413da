/*
 * Starts hidden: deactivates all its children but keeps its own object active, so it can be
 * reactivated later.
 */
using UnityEngine;

public class Alien_part2 : Enemy
{
    void Start() 
    {
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
    }
}
