/*
 * Rebuilds the chunk meshes of a tile map from their sprite ids. Build walks every layer and
 * chunk, skips chunks with no dirty sprite or color data unless forced, clears old meshes and
 * passes non-empty chunks to BuildForChunk. BuildForChunk offsets each tile's sprite vertices to
 * its grid cell, colors them, groups triangles by material and writes only the used materials as
 * submeshes before attaching the mesh to the chunk's MeshFilter.
 */
using System;
using System.Collections.Generic;

namespace tk2dRuntime.TileMap
{
	public static class RenderMeshBuilder
	{
		public static void BuildForChunk(tk2dTileMap tileMap, SpriteChunk chunk, ColorChunk colorChunk, bool useColor, bool skipPrefabs, int baseX, int baseY)
		{
			List<UnityEngine.Vector3> vertices = new List<UnityEngine.Vector3>();
			List<UnityEngine.Color> colors = new List<UnityEngine.Color>();
			List<UnityEngine.Vector2> uvs = new List<UnityEngine.Vector2>();

			int[] spriteIds = chunk.spriteIds;
			UnityEngine.Vector3 tileSize = tileMap.data.tileSize;

			int numSpriteDefs = tileMap.spriteCollection.spriteDefinitions.Length;
			UnityEngine.Object[] tilePrefabs = tileMap.data.tilePrefabs;

			// This is chosen before useColor is cleared below, so a layer with coloring on but no
			// color data still gets the channel's clear color.
			UnityEngine.Color32 initialColor = (useColor && tileMap.ColorChannel != null)?tileMap.ColorChannel.clearColor:UnityEngine.Color.white;

			if (colorChunk == null || colorChunk.colors.Length == 0)
				useColor = false;

			int xStart, xEnd, xStep, yStart, yEnd, yStep;
			// The ranges and steps depend on the sort method, and the loops test with != so a step
			// may run downward.
			BuilderUtil.GetLoopOrder(tileMap.data.sortMethod, tileMap.partitionSizeX, tileMap.partitionSizeY, out xStart, out xEnd, out xStep, out yStart, out yEnd, out yStep);
			
			List<int>[] triangleIndices = new List<int>[tileMap.spriteCollection.materials.Length];
			for (int i = 0; i < triangleIndices.Length; ++i) triangleIndices[i] = new List<int>();

			// The color grid has one more entry per row than there are tiles, because colors sit
			// on tile corners.
			int rowWidth = tileMap.partitionSizeX + 1;
			for (int y = yStart; y != yEnd; y += yStep)
			{
				for (int x = xStart; x != xEnd; x += xStep)
				{
					int tileId = spriteIds[y * tileMap.partitionSizeX + x];
					UnityEngine.Vector3 basePos = new UnityEngine.Vector3(tileSize.x * x, tileSize.y * y, 0);

					if (tileId < 0 || tileId >= numSpriteDefs)
						continue;
					// Outside edit mode, tiles that have a prefab are left out of the mesh.
					if (skipPrefabs && tilePrefabs[tileId])
						continue;

					var def = tileMap.spriteCollection.spriteDefinitions[tileId];

					int vStart = vertices.Count;
					for (int i = 0; i < def.positions.Length; ++i)
					{
						if (useColor == true)
						{
							UnityEngine.Color color00 = colorChunk.colors[y * rowWidth + x];
							UnityEngine.Color color10 = colorChunk.colors[y * rowWidth + x + 1];
							UnityEngine.Color color01 = colorChunk.colors[(y + 1) * rowWidth + x];
							UnityEngine.Color color11 = colorChunk.colors[(y + 1) * rowWidth + (x + 1)];
							var relativePos = def.positions[i] - def.untrimmedBoundsData[0];
							var p = relativePos + tileMap.data.tileSize * 0.5f;
							float fx = UnityEngine.Mathf.Clamp01(p.x / tileMap.data.tileSize.x);
							float fy = UnityEngine.Mathf.Clamp01(p.y / tileMap.data.tileSize.y);
							// This is a bilinear blend of the four corner colors. With a tile
							// width of 1, a vertex at relativePos.x = -0.5 gives p.x = 0 and fx =
							// 0, so it uses only the left corners; the tile center gives fx = fy =
							// 0.5, the average of all four.
							UnityEngine.Color col = UnityEngine.Color.Lerp(UnityEngine.Color.Lerp(color00, color10, fx), UnityEngine.Color.Lerp(color01, color11, fx), fy);
							colors.Add(col);
						}
						else
						{
							colors.Add(initialColor);
						}
						vertices.Add(basePos + def.positions[i]);
						uvs.Add(def.uvs[i]);
					}

					List<int> tris = triangleIndices[def.materialId];
					for (int i = 0; i < def.indices.Length; ++i)
					{
						// Sprite indices are local, so they are shifted by the vertex count that
						// existed before this tile: for a second quad after 4 vertices, index 0
						// becomes 4.
						tris.Add(vStart + def.indices[i]);
					}
				}
			}

			if (chunk.mesh == null)
			{
				chunk.mesh = tileMap.GetOrCreateMesh();
			}

			chunk.mesh.vertices = vertices.ToArray();
			chunk.mesh.uv = uvs.ToArray();
			chunk.mesh.colors = colors.ToArray();

			var usedMaterials = new List<UnityEngine.Material>();
			// Calculate submesh count / filter empty tris
			int realSubMeshCount = 0;
			int materialId = 0;

			foreach (var tris in triangleIndices)
			{
				if (tris.Count > 0)
				{
					usedMaterials.Add(tileMap.spriteCollection.materials[materialId]);
					realSubMeshCount++;
				}
				materialId++;
			}

			// Submesh numbers count only materials that have triangles. With materials A, B and C
			// and B unused, C's triangles go to submesh 1 and the renderer gets A and C. With no
			// triangles at all, the submesh count and materials stay as they were.
			if (realSubMeshCount > 0)
			{
				chunk.mesh.subMeshCount = realSubMeshCount;
			
				chunk.gameObject.renderer.materials = usedMaterials.ToArray();

				materialId = 0;
				foreach (var tris in triangleIndices)
				{
					if (tris.Count > 0)
					{
						chunk.mesh.SetTriangles(tris.ToArray(), materialId);
						materialId++;
					}
				}
			}

			chunk.mesh.RecalculateBounds();
			if (tileMap.serializeRenderData)
			{
				chunk.mesh.RecalculateNormals();
			}

			UnityEngine.MeshFilter meshFilter = chunk.gameObject.GetComponent<UnityEngine.MeshFilter>();
			meshFilter.sharedMesh = chunk.mesh;
		}
		
		public static void Build(tk2dTileMap tileMap, bool editMode, bool forceBuild)
		{
			bool skipPrefabs = editMode ? false : true;
			bool skipOnNoChanges = !forceBuild;

			int numLayers = tileMap.data.NumLayers;
			for (int layerIdx = 0; layerIdx < numLayers; ++layerIdx)
			{
				Layer layer = tileMap.Layers[layerIdx];
				if (layer.IsEmpty)
					continue;

				bool useColor = tileMap.ColorChannel.IsEmpty ? false : tileMap.data.Layers[layerIdx].useColor;
				
				for (int cy = 0; cy < layer.numRows; ++cy)
				{
					int baseY = cy * layer.divY;
					for (int cx = 0; cx < layer.numColumns; ++cx)
					{
						int baseX = cx * layer.divX;
						SpriteChunk chunk = layer.GetChunk(cx, cy);
						ColorChunk colorChunk = tileMap.ColorChannel.GetChunk(cx, cy);
						bool colorTouched = colorChunk != null && colorChunk.Dirty;

						if (skipOnNoChanges && !colorTouched && !chunk.Dirty)
							continue;
						
						// Clearing before the empty check means a chunk whose tiles were all
						// removed loses its old geometry.
						if (chunk.mesh != null)
						{
							// Reset mesh data first
							chunk.mesh.Clear();
						}

						if (chunk.IsEmpty)
							continue;

						BuildForChunk(tileMap, chunk, colorChunk, useColor, skipPrefabs, baseX, baseY);
						if (chunk.mesh != null)
						{
							tileMap.TouchMesh(chunk.mesh);
						}
					}
				}
			}
		}
	}
}
