/*
 * Green present that stays shut until Enable is called, shaking on hits in the meantime. The first
 * hit after Enable opens it, passes an achievement and releases three balloons. Each balloon gets
 * its own color and a generated clip that drifts it sideways and lifts it to just above its yMax.
 * Once opened, further hits do nothing.
 */
using System;
using UnityEngine;

public class GreenGift : Enemy
{
    public AudioClip openSound;
    public GameObject balloonPref;
    bool isActive = false;
    bool isOpenAchive = false;

    //This parameters sets parameters for balloon movemnt animation
    public float yMinSpawn = -0.2f;             //vertical spawn position

    /// <summary>
    /// Range in seconds for the rise; each balloon draws its own duration from it.
    /// </summary>
    public Vector2 animationTimeYRange = new Vector2(5f, 7f);
    public float zMinSpawn = -0.001f;           //this parameter sets balloon z tranlate for use cases

    #region Enemy Overrides
    /// <summary>
    /// The open sound plays only on the hit that opens the present.
    /// </summary>
    public override void OnPlayHitSound() 
    {
        this.PlayAudioSource(isActive?openSound:hitSound);
    }

    public override void OnHit()
    {
        if (isActive)
        {
            Anim.Play();
            isActive = false;
            isOpenAchive = true;
            SpawnBalloon();
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.OpenGreenPresent, gameObject);
        }
        else
        {
            // Not yet opened: the move clip shakes the present. Already opened: nothing happens.
            if (!isOpenAchive)
            {
                animation.Play("GreenGiftMove");
            }
        }
    }

    public void Enable()
    {
        isActive = true;
    }

    #endregion

    //Spawn ballons from present
    private void SpawnBalloon() 
    {
        if (balloonPref == null)
        {
            return;
        }
        // Range(0, 8) yields 0–7 as a random starting index into the colors array; 7 is wrapped to
        // 0 below before use.
        int offsetColor = UnityEngine.Random.Range(0,8);
        System.Array colors = Balloon.getColorsArray();
        for (int i = 0; i < 3; i++) 
        {
            // Keeps the index within 0–6, so consecutive balloons take consecutive entries; for
            // example, start 6 gives 6, 0, 1.
            if (offsetColor >= 7) 
            {
                offsetColor = 0;
            }
            Balloon balloon = (Instantiate(balloonPref) as GameObject).GetComponent<Balloon>();
            // The first balloon spawns at yMinSpawn; the others start a further 0.04–0.16 higher.
            balloon.transform.position = new Vector3(transform.position.x, enemyTransform.position.y + yMinSpawn + (i == 0 ? 0 : UnityEngine.Random.Range(0.04f, 0.16f)), enemyTransform.position.z + zMinSpawn);
            // The curves below read localPosition, so the parent has to be set first.
            balloon.transform.parent = enemyTransform.parent;
            balloon.color = (FlyBox.BoxColor)(int)colors.GetValue(offsetColor);
            offsetColor++;
            // Sideways spread: i = 0 stays put, i = 1 gets 0.2, and i = 2 gets (int)1.5 * 0.2 =
            // 0.2. Even indexes drift left, so balloon 1 goes right and balloon 2 goes left, both
            // over 0.8 s.
            float randomDistance = i == 0 ? 0 : (int)(i / 2f + 0.5f) * 0.2f;
            AnimationCurve curveX = AnimationCurve.EaseInOut(0f, balloon.transform.localPosition.x, 0.8f, balloon.transform.localPosition.x + (i % 2 == 0 ? -randomDistance : randomDistance));
            // The rise ends 0.1 above the balloon's yMax.
            AnimationCurve curveY = AnimationCurve.Linear(0f, balloon.transform.localPosition.y, UnityEngine.Random.Range(animationTimeYRange.x,animationTimeYRange.y), balloon.yMax + 0.1f);
            // The z curve is flat, holding depth constant.
            AnimationCurve curveZ = AnimationCurve.Linear(0f, balloon.transform.localPosition.z, 1f, balloon.transform.localPosition.z);

            AnimationClip ac = new AnimationClip();
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
            ac.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);
            balloon.animation.AddClip(ac, "ballon");
            balloon.animation.Play("ballon");
        }
    }
}
