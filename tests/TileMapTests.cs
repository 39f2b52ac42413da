// RenderMeshBuilder builds the meshes of a small tile map (two layers, a coloured chunk, a prefab tile skipped).
using UnityEngine;
using tk2dRuntime.TileMap;
using Xunit;

public class TileMapTests
{
	static Color Bilinear(Color c00, Color c10, Color c01, Color c11, float fx, float fy)
	{
		return c00 * ((1 - fx) * (1 - fy)) + c10 * (fx * (1 - fy)) + c01 * ((1 - fx) * fy) + c11 * (fx * fy);
	}

	static void Near(Color e, Color a)
	{
		Assert.True(Mathf.Abs(e.r - a.r) < 0.005f && Mathf.Abs(e.g - a.g) < 0.005f && Mathf.Abs(e.b - a.b) < 0.005f && Mathf.Abs(e.a - a.a) < 0.005f, "expected " + e + " got " + a);
	}

	[Fact]
	public void TileMapMesh()
	{
		UnityEngine.Engine.Reset();
		// 4 x 2 tiles of 2 x 2 units in 2 x 2 chunks; unit-quad sprites; sprite "rock" uses a second material.
		var sprites = tk2dSpriteCollectionData.Create("grass", "rock", "tree");
		sprites.materials = new[] { sprites.materials[0], new Material(sprites.materials[0]) };
		sprites.spriteDefinitions[1].materialId = 1;
		var data = ScriptableObject.CreateInstance<tk2dTileMapData>();
		data.tileSize = new Vector3(2, 2, 1);
		data.tilePrefabs = new Object[] { null, null, Engine.MakeAsset(new GameObject("TreePrefab")) };
		data.Layers = new[] { new LayerInfo { useColor = true }, new LayerInfo { useColor = false } };
		var map = new GameObject("TileMap").AddComponent<tk2dTileMap>();
		map.data = data;
		map.spriteCollection = sprites;
		map.partitionSizeX = map.partitionSizeY = 2;
		Layer ground = new Layer(4, 2, 2, 2), top = new Layer(4, 2, 2, 2);
		ground.SetTile(0, 0, 0); ground.SetTile(1, 0, 1); ground.SetTile(2, 1, 2); ground.SetTile(3, 1, 0);
		top.SetTile(1, 1, 1);
		map.Layers = new[] { ground, top };
		// Colours only at corners x = 0, 1, so the right chunk keeps no colours and takes clearColor.
		Color clear = new Color32(51, 102, 153, 255);
		var channel = new ColorChannel(4, 2, 2, 2) { clearColor = clear };
		Color[] corner = { Color.red, Color.green, Color.blue, Color.black, Color.white, new Color(1, 1, 0, 1) };
		for (int y = 0; y <= 2; ++y) for (int x = 0; x <= 1; ++x) channel.SetColor(x, y, corner[y * 2 + x]);
		map.ColorChannel = channel;
		map.MakeChunkObjects();

		RenderMeshBuilder.Build(map, false, true);

		// Ground, left chunk: grass at (0,0) and rock at (1,0), colours interpolated at the quad corners.
		SpriteChunk g0 = ground.GetChunk(0, 0);
		Mesh m = g0.mesh;
		Assert.NotNull(m);
		Assert.Same(m, g0.gameObject.GetComponent<MeshFilter>().sharedMesh);
		Assert.Equal(8, m.vertices.Length);
		Assert.Equal(new Vector3(2.5f, -0.5f, 0), m.vertices[5]);
		Assert.Equal(2, m.subMeshCount);
		Assert.Equal(new[] { 0, 3, 1, 2, 3, 0 }, m.GetTriangles(0));
		Assert.Equal(new[] { 4, 7, 5, 6, 7, 4 }, m.GetTriangles(1));
		Assert.Equal(2, g0.gameObject.renderer.materials.Length);
		float[] f = { 0.25f, 0.75f };
		for (int v = 0; v < 4; ++v)
		{
			float fx = f[v % 2], fy = f[v / 2];
			Near(Bilinear(corner[0], corner[1], corner[2], corner[3], fx, fy), m.colors[v]);
			Near(Bilinear(corner[1], clear, corner[3], clear, fx, fy), m.colors[4 + v]);
		}

		// Ground, right chunk: the tree tile has a prefab and is skipped; grass at (3,1) takes clearColor.
		Mesh m1 = ground.GetChunk(1, 0).mesh;
		Assert.Equal(4, m1.vertices.Length);
		Assert.Equal(new Vector3(1.5f, 1.5f, 0), m1.vertices[0]);
		Assert.Equal(new[] { 0, 3, 1, 2, 3, 0 }, m1.GetTriangles(0));
		foreach (Color c in m1.colors) Near(clear, c);

		// Top layer does not use colour: white; its empty chunk gets no mesh.
		Mesh t0 = top.GetChunk(0, 0).mesh;
		Assert.Equal(4, t0.vertices.Length);
		Assert.Equal(1, t0.subMeshCount);
		Assert.Equal(new[] { 0, 3, 1, 2, 3, 0 }, t0.GetTriangles(0));
		foreach (Color c in t0.colors) Near(Color.white, c);
		Assert.Null(top.GetChunk(1, 0).mesh);
	}
}
