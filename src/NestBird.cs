/*
 * A bird that leaves a nest on a parabola to a random side, facing that way by the sign of its x
 * scale, and is destroyed when the flight ends; a hit sets its achievement, hides it and kills it
 * after one second.
 */
using UnityEngine;

public class NestBird : Enemy
{
    public int border;
    public float flySpeed;
    bool moveRight;
	static string clipName = "FlyOut";

    void Start()
    {
        moveRight = Random.value > 0.5 ? false : true;

        enemyTransform.localScale = new Vector3(moveRight ? 1 : -1, 1, 1);

		AnimationFactory.FlyOutParabola(
			gameObject, 
           -2.0f, 
			Random.Range(1.8f, 2.1f), 
			moveRight ? Random.Range(1.8f, 2.1f) : -Random.Range(1.8f, 2.1f), 
			moveRight ? 0.3f : -0.3f,
			clipName,
			"FlyOutStop");
    }

    void FlyOutStop()
    {
        Destroy(gameObject);
    }

    public override void OnHit()
    {
		AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.BirdFromNest, gameObject);
        Visible(false);
        Death(1.0f);
    }
}
