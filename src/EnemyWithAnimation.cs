using UnityEngine;

public class EnemyWithAnimation : Enemy
{
	public bool flipX;
	public bool noRotation;

	public void StartAnimationInLocalCoordinates(string clipName, bool flag1 = false, bool flag2 = false, bool flag3 = false) { }
	public void DeleteObject(float delay) { }
}
