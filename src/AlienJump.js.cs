/*
 * Removes a jumping alien once it falls below local y -0.7 and starts the scene's AlienRunSmoke
 * and Smoke animations as it goes; die keeps this from running twice.
 */
using UnityEngine;

public class AlienJump : Enemy {

    void  Start (){

    }

    void  FixedUpdate () {
        if ( !die ){
            if ( enemyTransform.localPosition.y < -0.7f ){
                die = true;
                this.gameObject.active = false;
                AlienRunSmoke ars = FindObjectOfType( typeof( AlienRunSmoke ) ) as AlienRunSmoke;
                ars.StartAnimation ();
                Smoke sm = FindObjectOfType(typeof(Smoke)) as Smoke;
                sm.StartAnimation ();

                Destroy(this.gameObject);
            }
        }	
    }
}
