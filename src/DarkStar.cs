/*
 * When hit, after the base handling, it counts one star down on MoonPlace; the last star grants an
 * achievement.
 */
using UnityEngine;

public class DarkStar : Enemy
{
    public override void OnHit()
    {
        base.OnHit();
        MoonPlace moonPlace = FindObjectOfType(typeof(MoonPlace)) as MoonPlace;
        if (moonPlace != null && moonPlace.StarDied() == true)
        {
            AchieveCounter.SetAchievePassed(AchieveCounter.Achieves_E02L00.EclipseStars, gameObject);
        }
    }
}
