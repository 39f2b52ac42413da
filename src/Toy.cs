/*
 * Ornament that on its first Death plays its animation, disables its collider, awards deathScore
 * through both AddScore and controller.AddScore, and is destroyed after 1 s.
 */
using UnityEngine;

public class Toy : Enemy
{

    void Start() 
    {
             
    }

    public override void Death()
    {
        if (!die)
        {
            AddScore(deathScore);

            animation.Play();
            collider.enabled = false;
            die = true;

            Destroy(gameObject, 1);
            controller.AddScore(deathScore);
        }
    }

}
