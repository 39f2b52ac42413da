using UnityEngine;

public class Loading : MonoBehaviour
{
	public LevelPreloader	preloader;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Debug
		if (preloader.async != null)
		{
			// Logs raw load progress each frame once loading has begun.
			D.Log ("{0}", preloader.async.progress);
		}
	}
}
