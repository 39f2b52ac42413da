/*
 * Stages the dynamite scene around one animated object. StartAnimation plays its legacy animation,
 * and the public methods spawn the running alien, the dynamite with its plunger, and the alien on
 * the plunger at configured local positions under the shared parent. DestroyDinamitObject later
 * removes the dynamite and plunger.
 */
using UnityEngine;

public class AlienRunSmoke : Enemy {
    public GameObject alienRun;
    public GameObject dinamitObj;
    public Vector3 positionDinamitObj;
    public GameObject dinamitTriggerObj;
    public Vector3 positionDinamitTriggerObj;
    public GameObject alienOnTriggerObj;
    public Vector3 positionAlienOnTrigger;
	
    /// <summary>
    /// Kept so DestroyDinamitObject can remove what ShowDinamit created.
    /// </summary>
    private GameObject dinamit;
    private GameObject dinamitTrigger;
    private GameObject alienOnTrigger;
	
    // Use this for initialization
    void  Start (){
	
    }
	
    /// EVENT FUNCTIONS
	
    public void  StartAnimation () {
        // Called by AlienJump when the jumping alien drops out.
        this.animation.Play();
    }
	
    public void  DestroyDinamitObject (){
        Destroy (dinamit);
        Destroy (dinamitTrigger);
    }
	
    /// <summary>
    /// Spawns a running alien at this object's world position, turned about Y by angleY: 0 for one
    /// direction, 180 for the reverse.
    /// </summary>
    private void  AlienRunAnim ( int angleY  ){
        GameObject alie = Instantiate(this.alienRun) as GameObject;
        alie.transform.parent = this.enemyTransform.parent;
        alie.transform.position = this.enemyTransform.position;
        alie.transform.rotation = Quaternion.Euler( 0, angleY, 0 );
    }
	
    public void  AlienRunSmokeAnim (){
        AlienRunAnim (0);
    }
	
    public void  AlienRunSmokeAnimBack (){
        AlienRunAnim (180);
    }
	
    public void  ShowDinamit (){
        dinamit = Instantiate(this.dinamitObj) as GameObject;
        dinamit.transform.parent = this.enemyTransform.parent;
        dinamit.transform.localPosition = this.positionDinamitObj;
        // The dynamite starts unhittable; AlienPressTrigger enables its collider on each press
        // event.
        dinamit.collider.enabled = false;
		
        dinamitTrigger = Instantiate(this.dinamitTriggerObj) as GameObject;
        // The plunger is a child of the dynamite, so it moves with it.
        dinamitTrigger.transform.parent = dinamit.transform;
        dinamitTrigger.transform.localPosition = this.positionDinamitTriggerObj;
    }
	
    public void  ShowAlienOnDinamitTrigger (){
        alienOnTrigger = Instantiate(this.alienOnTriggerObj) as GameObject;
        alienOnTrigger.transform.parent = this.enemyTransform.parent;
        alienOnTrigger.transform.localPosition = this.positionAlienOnTrigger;
    }
}
