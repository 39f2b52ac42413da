using UnityEngine;

public class MenuFader : MonoBehaviour
{
	public bool fade;
}
