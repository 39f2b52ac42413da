/*
 * An egg tinted with a set color; a hit scores, hides it, spawns a bird at its spot under the same
 * parent and kills the egg after two seconds.
 */
using UnityEngine;

public class Egg : Enemy
{
	public GameObject bird;
	public Color color;
	
	void Start ()
	{
		tk2dSprite sprite = gameObject.GetComponent<tk2dSprite>();
		sprite.color = color;
	}
	
	public override void OnHit()
	{
		PlayAudioSource(hitSound);
		AddScore(deathScore);
		
		GameObject birdObj = Instantiate(bird) as GameObject;
		birdObj.transform.parent = enemyTransform.parent;
		birdObj.transform.localPosition = new Vector3(transform.localPosition.x, enemyTransform.localPosition.y, enemyTransform.localPosition.z);
		
		Visible(false);
		
		Death(2f);
	}
}
