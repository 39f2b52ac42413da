/*
 * Makes the moon glow pulse between scale 1.1 and 1, over one second each way. Each clip's end
 * callback starts the other, until StopBlink stops the cycle after the current shrink.
 */
using UnityEngine;

public class MoonGlow : MonoBehaviour
{
    public static string SCALE_UP_ANIMATION = "ScaleUp";
    public static string SCALE_DOWN_ANIMATION = "ScaleDown";

    private bool stopBlink = false;

    // Use this for initialization
    void Start()
    {
        AnimationFactory.Scale(gameObject, new Vector3(1.1f, 1.1f, 1f), 1f, SCALE_UP_ANIMATION, "ScaleUpStop");
    }

    public void ScaleUpStop()
    {
        // The shrink clip is built on first use only and replayed afterward.
        if (animation[SCALE_DOWN_ANIMATION] == null)
        {
            AnimationFactory.Scale(gameObject, new Vector3(1f, 1f, 1f), 1f, SCALE_DOWN_ANIMATION, "ScaleDownStop");
        }
        animation.Play(SCALE_DOWN_ANIMATION);
    }

    public void ScaleDownStop()
    {
        if (stopBlink == true)
        {
            return;
        }
        animation.Play(SCALE_UP_ANIMATION);
    }

    public void StopBlink()
    {
        stopBlink = true;
    }
}
