// Stand-in for 2D Toolkit's tk2dBaseSprite: a sprite of a collection with id, colour and scale.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] protected tk2dSpriteCollectionData collection;
	[SerializeField] protected int _spriteId;
	[SerializeField] protected Color _color = Color.white;
	[SerializeField] protected Vector3 _scale = Vector3.one;

	public tk2dSpriteCollectionData Collection { get { return collection; } set { collection = value; } }
	/// <summary>
	/// Setting the id only stores it, while 2D Toolkit also rebuilds the sprite's mesh.
	/// </summary>
	public int spriteId { get { return _spriteId; } set { _spriteId = value; } }
	public Color color { get { return _color; } set { _color = value; } }
	public Vector3 scale { get { return _scale; } set { _scale = value; } }

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null && _spriteId >= 0 && _spriteId < collection.spriteDefinitions.Length ? collection.spriteDefinitions[_spriteId] : null; }
	}

	public int GetSpriteIdByName(string name)
	{
		int id = collection != null ? collection.GetSpriteIdByName(name) : -1;
		if (id >= 0) return id;
		Debug.LogError("tk2dBaseSprite: sprite \"" + name + "\" not found in collection of " + gameObject.name);
		return 0;
	}

	public Bounds GetBounds()
	{
		var d = CurrentSprite;
		if (d == null || d.boundsData == null || d.boundsData.Length < 2) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 size = Vector3.Scale(d.boundsData[1], _scale);
		return new Bounds(Vector3.Scale(d.boundsData[0], _scale), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
	}
}
