/*
 * Plain holder for a snowman spawner, its max and spawn interval.
 */
using UnityEngine;

public class SnowmanSpawnerSave
{
	public SnowMansSpawner spawner;
	public int max;
	public Vector2 spawnInterval;
}
