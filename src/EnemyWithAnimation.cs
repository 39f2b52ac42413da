using UnityEngine;

/// <summary>
/// An enemy that replays clips of its own Animation from wherever it stands: the clips are made
/// from the origin, so the object is put under a pivot placed where it is and the clip moves it
/// in the pivot's space. flipX mirrors the pivot in x; noRotation keeps the rotation it had.
/// </summary>
public class EnemyWithAnimation : Enemy
{
	public bool flipX;
	public bool noRotation;

	private Transform pivot;
	private Quaternion rotation;

	/// <summary>
	/// The pivot moves to the object before the clip starts over. keepX/Y/Z keep the pivot's
	/// coordinate from the last run instead, so a repeated move stays on its line and depth.
	/// </summary>
	public void StartAnimationInLocalCoordinates(string clipName, bool keepX = false, bool keepY = false, bool keepZ = false)
	{
		if (pivot == null)
		{
			pivot = new GameObject(name + " pivot").transform;
			pivot.parent = enemyTransform.parent;
			pivot.localPosition = enemyTransform.localPosition;
			enemyTransform.parent = pivot;
		}
		Vector3 from = pivot.position;
		Vector3 to = enemyTransform.position;
		pivot.position = new Vector3(keepX ? from.x : to.x, keepY ? from.y : to.y, keepZ ? from.z : to.z);
		pivot.localScale = new Vector3(flipX ? -1f : 1f, 1f, 1f);
		enemyTransform.localPosition = Vector3.zero;
		rotation = enemyTransform.localRotation;
		// Called from the clip's own end event, it must be stopped to start over.
		animation.Stop(clipName);
		animation.Play(clipName);
	}

	void LateUpdate()
	{
		if (noRotation && pivot != null)
		{
			enemyTransform.localRotation = rotation;
		}
	}

	public void DeleteObject(float delay)
	{
		Destroy(pivot != null ? pivot.gameObject : gameObject, delay);
	}
}
