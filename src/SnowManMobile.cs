/*
 * Snowman vehicle animated through AnimationFactory toward local x = -11 with a duration argument
 * of 4; SnowmanMobileMoveStop, named in that call, destroys it. In Update it checks every SnowMan,
 * and any one just ahead that is not standing is launched along a parabola and sent into its death
 * animation.
 */
using UnityEngine;

public class SnowManMobile : Enemy
{
    int coroutineCounter = 0;
    void Start()
    {
        AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, new Vector3(-11f, enemyTransform.localPosition.y, enemyTransform.localPosition.z), 4f, enemyTransform.localRotation, enemyTransform.localScale, "SnowmanMobileMove", "SnowmanMobileMoveStop", true);
    }
    public void Update()
    {
        if (coroutineCounter == 0)
        {
            var snowmans = FindObjectsOfType(typeof(SnowMan)) as SnowMan[];
            foreach (var snowman in snowmans)
            {
                float distance = snowman.enemyTransform.position.x - enemyTransform.position.x;
                // Catches only snowmen 0 to 1 unit to the right in world x, for example one at 3.4
                // while the vehicle is at 2.8 (distance 0.6); standing snowmen are skipped.
                if (distance > 0.0f && distance < 1.0f && snowman.GetState() != SnowmanState.STAND)
                {
                    // A temporary parent at the snowman's local position carries it along the
                    // parabola; destroying that parent after 3 s also destroys the snowman, which
                    // is now its child.
                    var shadowObject = new GameObject("shadowObject for " + gameObject.name);
                    shadowObject.transform.parent = snowman.enemyTransform.parent;
                    shadowObject.transform.localPosition = snowman.enemyTransform.localPosition;
                    snowman.enemyTransform.parent = shadowObject.transform;
                    AnimationFactory.FlyOutParabola(shadowObject, -8f, 3f, 0.43f, 0f, "FlySnowman", null, true);
                    snowman.DeathAnimate();
                    Destroy(shadowObject, 3f);
                }
            }
        }
        else
        {
            coroutineCounter++;
        }

        if (coroutineCounter == 15)
        {
            coroutineCounter = 0;
        }
    }

    public void SnowmanMobileMoveStop() 
    {
        Destroy(gameObject);
    }

}
