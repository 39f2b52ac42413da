using UnityEngine;

/// <summary>
/// Full-screen sprite that, once fade is set, goes from clear to black over fadeTime and then
/// has the menu load the level.
/// </summary>
public class MenuFader : MonoBehaviour
{
	public bool fade;
	public float fadeTime = 1.0f;

	private float alpha;

	void Update()
	{
		if (!fade)
		{
			return;
		}
		alpha = Mathf.Min(1.0f, alpha + Time.deltaTime / fadeTime);
		GetComponent<tk2dSprite>().color = new Color(0, 0, 0, alpha);
		if (alpha == 1.0f)
		{
			fade = false;
			(FindObjectOfType(typeof(MenuController)) as MenuController).SendMessage("LoadLevel");
		}
	}
}
