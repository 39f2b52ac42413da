// Stand-in for 2D Toolkit's tk2dTextMesh: text, colour, scale and anchor; Commit makes the text what the player reads.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dTextMesh : MonoBehaviour
{
	public static event System.Action<tk2dTextMesh> Committed;

	[SerializeField] protected string _text = "";
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;
	[SerializeField] protected TextAnchor _anchor = TextAnchor.LowerLeft;
	string committedText;
	Color? committedColor;

	public string text { get { return _text; } set { _text = value; } }
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }
	public TextAnchor anchor { get { return _anchor; } set { _anchor = value; } }
	// What the mesh shows: the text of the last Commit (or the text it was made with).
	public string CommittedText { get { return committedText ?? _text; } }
	public Color CommittedColor { get { return committedColor ?? _color; } }

	void Awake() { committedText = _text; committedColor = _color; }

	public void Commit()
	{
		committedText = _text;
		committedColor = _color;
		var h = Committed;
		if (h != null) h(this);
	}
}
