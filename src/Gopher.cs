using UnityEngine;

public class Gopher : Enemy
{
	public enum StageType { DEATH }
	public StageType Stage { get; private set; }
}
