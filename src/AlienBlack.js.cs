/*
 * Hands the scene's UfoInWater its animation cue, then hides this black alien and destroys it two
 * seconds later.
 */
using UnityEngine;

public class AlienBlack : Enemy {

    private UfoInWater ufo;

    public void  UFOMove (){
        UfoInWater ufo = (FindObjectOfType (typeof(UfoInWater))) as UfoInWater;
        ufo.PlayAnimation ();
        this.gameObject.active = false;
        Destroy (this.gameObject, 2);
    }

}
