/*
 * Window that, after the base hit handling, counts as one of the Owl's flags.
 */
using UnityEngine;

public class CastleWindow : Enemy
{
    public override void OnHit()
    {
        base.OnHit();
        Owl owl = FindObjectOfType(typeof(Owl)) as Owl;
        owl.FlagDestroyed(gameObject);
    }
}
