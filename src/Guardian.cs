/*
 * When hit, a guardian counts one scenario event toward the PrisonerCage. It then replaces itself
 * with a SnowMan spawned under the same parent, raised by 0.17 and scaled to 1.2. The snowman
 * takes over its deathScore and plays its death animation.
 */
using UnityEngine;

public class Guardian : Enemy {
    public GameObject snowman;
    
    public override void OnHit() {
		collider.enabled = false;
		
		PrisonerCage scenarioObject = FindObjectOfType(typeof(PrisonerCage)) as PrisonerCage;
		scenarioObject.EventOccurred();
		
		GameObject snowmanObject = Instantiate(snowman) as GameObject;
		SnowMan snowmanObject_SnowMan = snowmanObject.GetComponent<SnowMan>();
		
		snowmanObject_SnowMan.transform.parent = enemyTransform.parent;
		snowmanObject_SnowMan.transform.localPosition = new Vector3(transform.localPosition.x, enemyTransform.localPosition.y + 0.17f, enemyTransform.localPosition.z);
		snowmanObject_SnowMan.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		snowmanObject_SnowMan.deathScore = deathScore;
		Destroy(gameObject);
		snowmanObject_SnowMan.DeathAnimate();
    }

}
