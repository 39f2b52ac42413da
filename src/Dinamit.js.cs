/*
 * Dynamite target: the first hit tells the AlienPressTrigger to detonate on its next press,
 * disables this collider and awards any positive deathScore.
 */
using UnityEngine;

/*
Dinamit classes 
*/
public class Dinamit : Enemy {

    public override void  OnHit (){
        if (!die) {
            AlienPressTrigger apt = FindObjectOfType(typeof(AlienPressTrigger)) as AlienPressTrigger;
            apt.OnDinamitHit ();
		
            die = true;
            collider.enabled = false;
		
            if (deathScore > 0) {
                AddScore (this.deathScore);
            }
        }
    }
}
