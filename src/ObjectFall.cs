using UnityEngine;

/// <summary>
/// Falling objects class
/// </summary>
class ObjectFall : Enemy
{

    #region Enemy Overrides
    /// <summary>
    /// A hit turns gravity on and lets the object drop for 5 s before it is removed.
    /// </summary>
    public override void OnHit()
    {
        rigidbody.useGravity = true;
        Death(5f);
    }
    #endregion

}
