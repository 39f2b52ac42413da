using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's parallax layers in depth order, nearest first (SnowBall pins a ball between
/// layer i and i+1); the indexer's setter grows the list, and an entry may be null;
/// past the end the getter gives null.
/// </summary>
public class PlaneScroller : MonoBehaviour
{
	public List<Parallax> planes = new List<Parallax>();

	public int Length { get { return planes.Count; } }
	public Parallax this[int index] { get { return index < planes.Count ? planes[index] : null; } set { while (planes.Count <= index) planes.Add(null); planes[index] = value; } }
	public void Clear() { planes.Clear(); }
}
