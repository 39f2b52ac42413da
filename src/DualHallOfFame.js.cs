/*
 * Switches between two hall-of-fame panels, kind and evil, under one parent. Each button handler
 * fades out the other panel and fades in its own. A panel is created and set up on first use and
 * reused after that, and current records which one is showing. Start opens the kind panel, and
 * Menu hands control back to the menu and destroys this whole object.
 */
using UnityEngine;

/*
DualHallOfFame controller
*/
public class DualHallOfFame : MonoBehaviour {

    public GameObject evilHallOfFameButton;
    public GameObject kindHallOfFameButton;
    public GameObject evilHallOfFamePrefab;
    public GameObject kindHallOfFamePrefab;

    // instances
    private HallOfFame evilHallOfFameInstance;
    /// <summary>
    /// Created on first open and never destroyed here; fading out keeps them for reuse.
    /// </summary>
    private HallOfFame kindHallOfFameInstance;
    // current instance
    private HallOfFame current;

    void  Start (){
        GameState.State = GameState.StateEnum.DUALHALLFFAME;
        // Unless IAP reports the level downloaded, both switch buttons are hidden and only the
        // kind panel is shown.
        if ( !IAP.IsLevelDownloaded()){
            evilHallOfFameButton.active = false;
            kindHallOfFameButton.active = false;
        }
        // Opens the kind panel by default, creating it since nothing exists yet.
        KindHallOfFameButtonClicked ();
    }

    //==========================================================================
    public void KindHallOfFameButtonClicked (){
        // Clicking the button of the panel already showing does nothing.
        if (current != null && current == this.kindHallOfFameInstance ) {
            return ; // the instance is already open 
        }
        // close another instance
        if (this.evilHallOfFameInstance != null) {
            // A click while the other panel is still animating is dropped, not queued; the user
            // must click again.
            if (this.evilHallOfFameInstance.IsMoving ()){
                return ; // move another instance, we can't close it yet
            }
            FadeOutHallOfFame (this.evilHallOfFameInstance);
        }
		
        if (this.kindHallOfFameInstance == null) {
            // First open: instantiate, parent at the local origin and configure once.
            var kindHallOfFame = (Instantiate(kindHallOfFamePrefab)) as GameObject;
            this.kindHallOfFameInstance = kindHallOfFame.GetComponent<HallOfFame>();
            this.kindHallOfFameInstance.transform.parent = this.gameObject.transform;
            this.kindHallOfFameInstance.transform.localPosition = Vector3.zero;
            // init
            InitHallOfFame (this.kindHallOfFameInstance);
        }

        // open new instance
        FadeInHallOfFame (this.kindHallOfFameInstance);
        // save current
        current = this.kindHallOfFameInstance;
    }
	
    //==========================================================================
    public void EvilHallOfFameButtonClicked () {
        // Same steps as KindHallOfFameButtonClicked with the two panels swapped.
        if (current != null && current == this.evilHallOfFameInstance ) {
            return ; // the instance is already open 
        }

        // close another instance
        if (this.kindHallOfFameInstance != null) {
            if (this.kindHallOfFameInstance.IsMoving ()){
                return ; // move another instance, we can't close it yet
            }
            FadeOutHallOfFame (this.kindHallOfFameInstance);
        }
	
        if (this.evilHallOfFameInstance == null) {
            var evilHallOfFame = (Instantiate(evilHallOfFamePrefab)) as GameObject;
            this.evilHallOfFameInstance = evilHallOfFame.GetComponent<HallOfFame>();
            this.evilHallOfFameInstance.transform.parent = this.gameObject.transform;
            this.evilHallOfFameInstance.transform.localPosition = Vector3.zero;

            // init
            InitHallOfFame (this.evilHallOfFameInstance);
        }
		
        // open new instance
        FadeInHallOfFame (this.evilHallOfFameInstance);
        // save current
        current = this.evilHallOfFameInstance;
    }

    //==========================================================================
    /// Hall Of Fame helpers
    private void  FadeInHallOfFame ( HallOfFame hof  ){
        hof.AddFadeInAnimation ();
    }
    private void  InitHallOfFame ( HallOfFame hof  ){
        // Setup done once per panel at creation: turns on the Bezier animation and hides the
        // repeat button together with its children.
        hof.isBezierAnimation = true;
        hof.repeatButton.SetActiveRecursively (false);
    }
    private void  FadeOutHallOfFame ( HallOfFame hof  ){
        hof.AddFadeOutAnimation ();
    }

    //==========================================================================
    /// MENU
    public void  Menu (){
        MenuController mc = FindObjectOfType (typeof(MenuController)) as MenuController;
        // Menu buttons are re-enabled only when a MenuController exists; both panels are destroyed
        // along with this object.
        if (mc) {
            mc.EnableMenuGameButtons (true);
        }
        Destroy (this.gameObject);
        GameState.State = GameState.StateEnum.MENU;
    }

}
