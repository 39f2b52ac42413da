/*
 * Fills the spawner's child places with eyes. Nothing spawns until EyeDied has been called
 * eyeDeadsRespawnLevel times; then every child is marked free and maxNumberInTime eyes are placed.
 * Each EyeKilled frees the dead eye's place and spawns a replacement while kills stay under
 * eyeNumberInGame minus maxNumberInTime.
 */
using UnityEngine;
using System.Collections;

public class EyeSpawner : Spawner
{
	public int maxNumberInTime = 10;
	public int eyeNumberInGame = 20;
	int eyeKilled = 0;
	int eyeDied = 0;
	public int eyeDeadsRespawnLevel = 1;
	
	public GameObject eye1;
	public GameObject eye2;
	ArrayList emptyEyePlaces = new ArrayList();

	public bool EyeDied()
	{
		eyeDied++;
		if (eyeDied == eyeDeadsRespawnLevel)
		{
			StartRespawn();
			return true;
		}
		return false;
	}
	
	public void EyeKilled(GameObject eyePlace)
	{
		eyeKilled++;
		emptyEyePlaces.Add(eyePlace);
		// With 20 in game and 10 at a time, kills 1 to 9 each bring a new eye and later kills do
		// not.
		if (eyeKilled < eyeNumberInGame - maxNumberInTime)
		SpawnAnEye();
	}

	void StartRespawn()
	{
		emptyEyePlaces = new ArrayList();
		
		for (int i = 0; i < spawnerTransform.GetChildCount(); i++)
			emptyEyePlaces.Add(spawnerTransform.GetChild(i).gameObject);

		for (int i = 0; i < maxNumberInTime; i++)
		SpawnAnEye();
	}

	void SpawnAnEye()
	{
		GameObject obj = Instantiate(Random.value > 0.5 ? eye1 : eye2) as GameObject;
			// The int Range excludes its upper bound, so any free place can be chosen.
			int rnd = Random.Range(0, emptyEyePlaces.Count);
			obj.transform.parent = (emptyEyePlaces[rnd] as GameObject).transform;
			obj.transform.localPosition = new Vector3(0f, 0f, 0f);

		// The chosen place leaves the free list so no two eyes share it.
		emptyEyePlaces.RemoveAt(rnd);
	}

}
