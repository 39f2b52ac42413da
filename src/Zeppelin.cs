/*
 * Flies an enemy airship back and forth between borders.x and borders.y and brings it down when a
 * non-snowball collider enters its trigger. Each leg ends in FlyStoped, which mirrors the sprite
 * and starts the opposite leg. On the first such hit, it grants an achievement and score, bursts
 * into explosions and starts a falling animation that destroys it at the end. It keeps spawning
 * explosions from FixedUpdate until then and drops its artefact onto the Table object.
 */
using UnityEngine;

public class Zeppelin : Enemy
{
    /// <summary>
    /// Local x limits of the patrol: x is the left end and y the right end.
    /// </summary>
    public Vector2 borders = new Vector2(-8.0f, 8.0f);
    public float moveSpeed = 1.0f;
    public GameObject mineExplosion;
    public GameObject artefact;
    public int firstExplosionsCount = 3;
    private float artefactFallSpeed = 1.0f;
    private Vector2 artfactDestination = new Vector2(3f, -0.55f);
    private float nextExplosionTime;
    private bool moveRight = true;
    private bool alive = true;

    void Start()
    {
        // moveRight starts true, so the first leg goes to borders.y.
        Vector3 PositionTo = moveRight ? new Vector3(borders.y, enemyTransform.localPosition.y, enemyTransform.localPosition.z) :
                                         new Vector3(borders.x, enemyTransform.localPosition.y, enemyTransform.localPosition.z);
        AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, PositionTo, moveSpeed, enemyTransform.localRotation, enemyTransform.localScale, "Fly", "FlyStoped");
    }

    public void FlyStoped()
    {
        // Negating the x scale mirrors the sprite to face the new direction.
        enemyTransform.localScale = new Vector3(-enemyTransform.localScale.x, enemyTransform.localScale.y, enemyTransform.localScale.z);
        moveRight = !moveRight;
        Vector3 PositionTo = moveRight ? new Vector3(borders.y, enemyTransform.localPosition.y, enemyTransform.localPosition.z) :
                                         new Vector3(borders.x, enemyTransform.localPosition.y, enemyTransform.localPosition.z);
        string aniName = moveRight ? "FlyRight" : "FlyLeft";

        // A clip named FlyRight or FlyLeft is replayed when the Animation already has it;
        // otherwise it is built, with FlyStoped again as its end callback.
        if (animation != null && animation[aniName] != null)
        {
            animation.Play(aniName);
        }
        else
        {
            AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, PositionTo, moveSpeed, enemyTransform.localRotation, enemyTransform.localScale, aniName, "FlyStoped");
        }
    }

    public override void OnTriggerEnter(Collider obj)
    {
        // Snowballs fly past; the mine brings it down.
        SnowBall ballComponent = obj.GetComponent<SnowBall>();
        if (ballComponent != null)
        {
            return;
        }

        // alive makes the destruction run only once.
        if (alive == true)
        {
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.Zeppeline, gameObject);
            AddScore(deathScore);

            Anim.Play("zeppelin_damaged");

            for (int k = 0; k < firstExplosionsCount; k++)
            {
                Explosion();
            }
            // Stops the patrol flight before the fall is built.
            animation.Stop();
            Vector3 PositionTo = new Vector3(enemyTransform.localPosition.x + 0.2f, enemyTransform.localPosition.y - 2, enemyTransform.localPosition.z);
            // The tilt comes from adding a random value in [-0.3, 0.3] to the rotation's z
            // component.
            Quaternion rotationTo = new Quaternion(enemyTransform.localRotation.x, enemyTransform.localRotation.y, enemyTransform.localRotation.z + Random.Range(-0.3f, 0.3f), enemyTransform.localRotation.w);
            AnimationFactory.FlyXYZRotateXYZWScaleXYZ(gameObject, PositionTo, moveSpeed, rotationTo, enemyTransform.localScale, "ExplosionFall", "ExplosionFallStop");
            nextExplosionTime = Time.time + Random.Range(0.1f, 0.3f);
            ArtefactFall();
            alive = false;
            MainCamera.ShakeCamera();
        }
    }

    public void ExplosionFallStop()
    {
        Destroy(gameObject);
    }

    void FixedUpdate()
    {
        // nextExplosionTime is 0 until the hit; from then on, each explosion schedules the next
        // 0.1 to 0.3 seconds later until ExplosionFallStop destroys the object.
        if ((nextExplosionTime != 0) && Time.time > nextExplosionTime)
        {
            Explosion();
            nextExplosionTime = Time.time + Random.Range(0.1f, 0.3f);
        }
    }

    private void Explosion()
    {
        GameObject explosion     = Instantiate(mineExplosion) as GameObject;
        explosion.transform.parent = enemyTransform;
        // Placed just in front of the airship (z -0.001) within ±0.5 by ±0.2, with each axis
        // scaled independently between 0.5 and 0.7.
        explosion.transform.localPosition = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(-0.2f, 0.2f), -0.001f);
        explosion.transform.localScale    = new Vector3(Random.Range(0.5f, 0.7f), Random.Range(0.5f, 0.7f), 1.0f);
    }

    private void ArtefactFall()
    {
        GameObject falledArtefact     = Instantiate(artefact) as GameObject;
        falledArtefact.transform.parent = enemyTransform;
        // Starts at the airship's own position and keeps that world position when moved under
        // Table.
        falledArtefact.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        GameObject table = GameObject.Find("Table");
        if (table == null)
        {
            // Without Table, the artefact stays a child of the airship.
            D.Assert(table != null, "Missing Table.", true);
            return;
        }

        falledArtefact.transform.parent = table.transform;
        falledArtefact.transform.localPosition = new Vector3(falledArtefact.transform.localPosition.x, falledArtefact.transform.localPosition.y, -0.5f);
        // artfactDestination is in Table's local space, and z stays at -0.5.
        Vector3 PositionTo = new Vector3(artfactDestination.x, artfactDestination.y, falledArtefact.transform.localPosition.z);
        Quaternion rotationTo =
            new Quaternion(falledArtefact.transform.localRotation.x, falledArtefact.transform.localRotation.y,
                           falledArtefact.transform.localRotation.z + Random.Range(-2f, 2f), falledArtefact.transform.localRotation.w);
        AnimationFactory.FlyXYZRotateXYZWScaleXYZ(falledArtefact, PositionTo, artefactFallSpeed, rotationTo, falledArtefact.transform.localScale, "ArtefactFall", null);
    }
}
