/*
 * Loading-screen script: it starts an animated row of snowballs and begins an asynchronous load of
 * either the Menu scene or the level named in MenuController.LevelName. Each frame it shows the
 * load progress remapped through a fixed table.
 */
using UnityEngine;
using System.Collections;

public class LevelPreloader : MonoBehaviour
{
	public AsyncOperation async;

	public GameObject snowBallsPrefab;

	private string levelName;

	public SnowmanPreloader snowmanPreloader;
	
	public bool loadMenu = false;

	private int shownPercent = 0;

	private tk2dTextMesh scoreText = null;

	public float snowballsPositionY = -0.2f;

	/// <summary>
	/// Pairs of reported and displayed percent; GetRealPercent interpolates linearly between
	/// neighbouring rows.
	/// </summary>
	int[][] percents = new int[][]
	{
		new int[]{0, 0},
		new int[]{2, 5},
		new int[]{8, 21},
		new int[]{10, 23},
		new int[]{12, 32},
		new int[]{14, 56},
		new int[]{16, 74},
		new int[]{36, 76},
		new int[]{39, 86},
		new int[]{41, 95},
		new int[]{100, 100}
	};

	/// <summary>
	/// Linear interpolation from (a, aValue) to (b, bValue). Example: between {8, 21} and {10, 23},
	/// 9 gives 21 + 1 * 2 / 2 = 22.
	/// </summary>
	int GetShift(int a, int aValue, int b, int bValue, int givenValue)
	{
		return (int) (aValue + 1.0*(givenValue - a)*(bValue-aValue)/(b - a));
	}

	int GetRealPercent(int fakePercent)
	{
		for (int i=1; i<percents.Length; i++)
		{
			if (fakePercent <= percents[i][0])
			{
				return GetShift(percents[i-1][0], percents[i-1][1], percents[i][0], percents[i][1], fakePercent);
			}
		}

		return -1;
	}

	private IEnumerator Start()
	{
		Time.timeScale = 1;
		
		if (snowmanPreloader != null)
		{
			scoreText = snowmanPreloader.GetLoadProgressTk2dTextMesh();
		}
		
		// initializing snowballs
		GameObject snowballs = (GameObject)Instantiate(snowBallsPrefab) ;
		snowballs.transform.parent = gameObject.transform;
		PulseSnowballs snowballComponent = snowballs.GetComponent<PulseSnowballs>();
		snowballComponent.numberOfSnowballs = 5;
		snowballComponent.positionX = 0f;
		snowballComponent.positionY = snowballsPositionY;
		snowballComponent.space = 0.4f;
		snowballComponent.waveDirection = loadMenu; 
		snowballComponent.StartAnimation();

		levelName = MenuController.LevelName;

		if (loadMenu)
		{
			async = Application.LoadLevelAsync("Menu");
		}
		else
		{	
			D.Log("level name : {0}", levelName);
			async = Application.LoadLevelAsync(levelName);
		}
		
		yield return async;
	}

	void Update()
	{
		// The text changes only when the whole-number progress rises; for example progress 0.095
		// gives 9, which shows as 22%.
		if (scoreText != null && async.progress*100.0f > shownPercent)
		{
			shownPercent = (int)(async.progress*100.0f);

			scoreText.text = GetRealPercent(shownPercent) +  "%";
			scoreText.Commit();
		}
	}
}
