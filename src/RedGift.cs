/*
 * Red present that opens on a hit, disables its collider and releases birdCountMax birds. Each
 * bird gets a generated clip that, with the default ranges, drifts it sideways over 10–12 s and
 * lifts it to yMax over 10–12 s, alternating left and right.
 */
using System;
using UnityEngine;

public class RedGift : Enemy
{

    public GameObject bird = null;
    public int birdCountMax = 5;
    public Vector2 animationTimeXRange = new Vector2(10f, 12f);
    public Vector2 animationTimeYRange = new Vector2(10f, 12f);
    public float yMinSpawn = -0.2f;
    public float zMinSpawn = 0.001f;
    public float yMax = 3;

    public override void OnHit()
    {
        Anim.Play();
        collider.enabled = false;
        SpawnBird();
    }

    private void SpawnBird()
    {
        for (int i = 0; i < birdCountMax; i++)
        {
            // Even indexes are turned 180° around Y and drift left; odd indexes keep their facing
            // and drift right.
            Quaternion birdRot = Quaternion.Euler(0, (i % 2 == 0 ? 180 : 0), 0);
            // Bird 0 spawns at yMinSpawn; the rest start a further 0.07–0.16 higher.
            Vector3 birdPos = new Vector3(transform.position.x, enemyTransform.position.y + yMinSpawn + (i == 0 ? 0 : UnityEngine.Random.Range(0.07f, 0.16f)), enemyTransform.position.z + zMinSpawn);
            GameObject birdobj = Instantiate(bird, birdPos, birdRot) as GameObject;
            // Reparenting before the curves are built makes their localPosition starting values
            // relative to the present's parent.
            birdobj.transform.parent = enemyTransform.parent;
            // Bird 0 travels 0.9–1.5 units and the others 2–4; with the default 5 birds, indexes
            // 0, 2 and 4 go left and 1 and 3 go right.
            float randomDistance = i == 0 ? UnityEngine.Random.Range(0.9f, 1.5f) : UnityEngine.Random.Range(2f, 4f);
            AnimationCurve curveX = AnimationCurve.EaseInOut(0f, birdobj.transform.localPosition.x, UnityEngine.Random.Range(animationTimeXRange.x, animationTimeXRange.y), birdobj.transform.localPosition.x + (i % 2 == 0 ? -randomDistance : randomDistance));
            AnimationCurve curveY = AnimationCurve.Linear(0f, birdobj.transform.localPosition.y, UnityEngine.Random.Range(animationTimeYRange.x, animationTimeYRange.y), yMax);
            // The flat z curve keeps depth fixed.
            AnimationCurve curveZ = AnimationCurve.Linear(0f, birdobj.transform.localPosition.z, 1f, birdobj.transform.localPosition.z);

            AnimationClip ac = new AnimationClip();
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
            birdobj.animation.AddClip(ac, "fly");
            birdobj.animation.Play("fly");
        }
    }
}
