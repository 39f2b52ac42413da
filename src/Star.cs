/*
 * Star toy that stays up until seven toy breaks have been reported through ToyBroken. Before that,
 * hits play a one-second shake built in code. Afterwards, a hit drops the star, destroys it after
 * 3 s, enables the GreenGift and passes an achievement. If the extra-level product is purchased,
 * it also spawns a snowman mobile under the Plan1 object.
 */
using UnityEngine;

public class Star : Toy
{
    public AudioClip fallSound;
    public GameObject snowmanMobilePrefab = null;
    /// <summary>
    /// Counts down on each ToyBroken call; at zero or below, the next hit drops the star.
    /// </summary>
    private int brokenToys = 7;

    public void ToyBroken() 
    {
        brokenToys--;
    }

    public override void OnPlayHitSound()
    {
        // Picks the fall sound for the hit that drops the star.
        this.PlayAudioSource(brokenToys <= 0?fallSound:hitSound);
    }

    public override void OnHit()
    {
        if (brokenToys <= 0)
        {
            animation.Play("StarFall");
            GameObject.Destroy(gameObject, 3);
            (FindObjectOfType(typeof(GreenGift)) as GreenGift).Enable();
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E01L00.ShootInStar, gameObject);
            if (IAP.IsProductPurchased(IAP.PURCHASE_EXTRA_LEVEL))
            {
                GameObject snowmanMobile = Instantiate(snowmanMobilePrefab) as GameObject;
                GameObject landscapeObj = GameObject.Find("Plan1");
                snowmanMobile.transform.parent = landscapeObj.transform;
                // Keeps the prefab's local x and y under Plan1 but sets z to 0.7.
                snowmanMobile.transform.localPosition = new Vector3(snowmanMobile.transform.localPosition.x, snowmanMobile.transform.localPosition.y, 0.7f);
            }
        }
        else
        {
            PlayShakeAnimation();
        }
    }

    /// <summary>
    /// Builds the shake clip on every call: z rotation keys at 0, 0.2, 0.4, 0.6, 0.8 and 1 s go to
    /// 0°, -6.2°, 6.2°, -6.2°, 6.2° and 0°.
    /// </summary>
    private void PlayShakeAnimation()
    {
        AnimationCurve rotateX = new AnimationCurve();
        AnimationCurve rotateY = new AnimationCurve();
        AnimationCurve rotateZ = new AnimationCurve();
        AnimationCurve rotateW = new AnimationCurve();

        float totalTime = 1f;

        AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, 0f, Quaternion.Euler(0,0,0));
            AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, totalTime / 5f, Quaternion.Euler(0,0,-6.2f));
            AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, totalTime * 2f / 5f, Quaternion.Euler(0,0,6.2f));
            AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, totalTime * 3f / 5f, Quaternion.Euler(0,0,-6.2f));
            AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, totalTime * 4f / 5f, Quaternion.Euler(0,0,6.2f));
            AddRotateKeyFrame(rotateX, rotateY, rotateZ, rotateW, totalTime, Quaternion.Euler(0,0,0));

        AnimationClip shakeClip = new AnimationClip();
        shakeClip.name = "shake";
        shakeClip.SetCurve(string.Empty, typeof(Transform), "localRotation.x", rotateX);
        shakeClip.SetCurve(string.Empty, typeof(Transform), "localRotation.y", rotateY);
        shakeClip.SetCurve(string.Empty, typeof(Transform), "localRotation.z", rotateZ);
        shakeClip.SetCurve(string.Empty, typeof(Transform), "localRotation.w", rotateW);
        // The clip plays once, so the star ends back at its 0° key.
        shakeClip.wrapMode = WrapMode.Once;
        animation.AddClip(shakeClip, shakeClip.name);
        animation.Play(shakeClip.name);
    }

    /// <summary>
    /// Rotation curves are set per quaternion component, so each key writes x, y, z and w at the
    /// same time.
    /// </summary>
    private void AddRotateKeyFrame(AnimationCurve rotateX, AnimationCurve rotateY, AnimationCurve rotateZ, AnimationCurve rotateW, float timeKey, Quaternion q)
    {
        rotateX.AddKey(timeKey, q.x);
        rotateY.AddKey(timeKey, q.y);
        rotateZ.AddKey(timeKey, q.z);
        rotateW.AddKey(timeKey, q.w);
    }
}
