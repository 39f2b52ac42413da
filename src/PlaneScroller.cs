using System.Collections.Generic;
using UnityEngine;

public class PlaneScroller : MonoBehaviour
{
	public List<Parallax> planes = new List<Parallax>();

	public int Length { get { return planes.Count; } }
	public Parallax this[int index] { get { return planes[index]; } set { while (planes.Count <= index) planes.Add(null); planes[index] = value; } }
	public void Clear() { planes.Clear(); }
}
