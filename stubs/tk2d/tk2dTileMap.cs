// Stand-in for 2D Toolkit's tile map (tk2dTileMap, tk2dTileMapData): holds the data RenderMeshBuilder builds meshes from.
using UnityEngine;
using tk2dRuntime.TileMap;

public class tk2dTileMap : MonoBehaviour
{
	public tk2dTileMapData data;
	public int partitionSizeX = 32, partitionSizeY = 32;
	public bool serializeRenderData;
	[SerializeField] protected tk2dSpriteCollectionData _spriteCollection;
	[SerializeField] protected Layer[] layers = new Layer[0];
	[SerializeField] protected ColorChannel colorChannel;

	public tk2dSpriteCollectionData spriteCollection { get { return _spriteCollection; } set { _spriteCollection = value; } }
	public Layer[] Layers { get { return layers; } set { layers = value; } }
	public ColorChannel ColorChannel { get { return colorChannel; } set { colorChannel = value; } }

	public Mesh GetOrCreateMesh() { return new Mesh(); }
	public void TouchMesh(Mesh mesh) { }

	// Host helper: a child GameObject (MeshRenderer, MeshFilter) for every chunk that has none, placed at the chunk's origin.
	public void MakeChunkObjects()
	{
		for (int l = 0; l < layers.Length; ++l)
			for (int cy = 0; cy < layers[l].numRows; ++cy)
				for (int cx = 0; cx < layers[l].numColumns; ++cx)
				{
					SpriteChunk c = layers[l].GetChunk(cx, cy);
					if (c.gameObject != null) continue;
					c.gameObject = new GameObject("Chunk " + l + " " + cx + " " + cy);
					c.gameObject.AddComponent<MeshFilter>();
					c.gameObject.AddComponent<MeshRenderer>();
					c.gameObject.transform.parent = transform;
					c.gameObject.transform.localPosition = new Vector3(cx * layers[l].divX * data.tileSize.x, cy * layers[l].divY * data.tileSize.y, 0);
				}
	}
}

public class tk2dTileMapData : ScriptableObject
{
	public enum SortMethod { BottomLeft, TopLeft, BottomRight, TopRight }

	public Vector3 tileSize = Vector3.one;
	public Object[] tilePrefabs = new Object[0];
	public SortMethod sortMethod;
	[SerializeField] protected LayerInfo[] layers = new LayerInfo[0];

	public LayerInfo[] Layers { get { return layers; } set { layers = value; } }
	public int NumLayers { get { return layers.Length; } }
}
