// Stand-in for 2D Toolkit's tile-map runtime data (tk2dRuntime.TileMap: Layer, LayerInfo, SpriteChunk, ColorChunk, ColorChannel, BuilderUtil).
using UnityEngine;

namespace tk2dRuntime.TileMap
{
	[System.Serializable]
	public class LayerInfo
	{
		public string name = "";
		public bool useColor = true;
	}

	[System.Serializable]
	public class SpriteChunk
	{
		public GameObject gameObject;
		public Mesh mesh;
		public int[] spriteIds = new int[0];
		public bool Dirty { get; set; }
		public bool IsEmpty { get { foreach (int id in spriteIds) if (id >= 0) return false; return true; } }
	}

	[System.Serializable]
	public class ColorChunk
	{
		public Color32[] colors = new Color32[0];
		public bool Dirty { get; set; }
	}

	// Tiles of one layer, in chunks of divX x divY tiles (-1 = no tile).
	[System.Serializable]
	public class Layer
	{
		public int divX, divY, numColumns, numRows;
		public SpriteChunk[] chunks;

		Layer() { }
		public Layer(int width, int height, int divX, int divY)
		{
			this.divX = divX; this.divY = divY;
			numColumns = (width + divX - 1) / divX; numRows = (height + divY - 1) / divY;
			chunks = new SpriteChunk[numColumns * numRows];
			for (int i = 0; i < chunks.Length; ++i)
			{
				chunks[i] = new SpriteChunk { spriteIds = new int[divX * divY] };
				for (int j = 0; j < chunks[i].spriteIds.Length; ++j) chunks[i].spriteIds[j] = -1;
			}
		}

		public SpriteChunk GetChunk(int x, int y) { return chunks[y * numColumns + x]; }
		public bool IsEmpty { get { foreach (var c in chunks) if (!c.IsEmpty) return false; return true; } }

		public void SetTile(int x, int y, int tileId)
		{
			SpriteChunk c = GetChunk(x / divX, y / divY);
			c.spriteIds[(y % divY) * divX + x % divX] = tileId;
			c.Dirty = true;
		}
	}

	// Vertex colours at tile corners, in chunks of (divX + 1) x (divY + 1) corners sharing their edges.
	[System.Serializable]
	public class ColorChannel
	{
		public Color clearColor = Color.white;
		public int divX, divY, numColumns, numRows;
		public ColorChunk[] chunks;

		ColorChannel() { }
		public ColorChannel(int width, int height, int divX, int divY)
		{
			this.divX = divX; this.divY = divY;
			numColumns = (width + divX - 1) / divX; numRows = (height + divY - 1) / divY;
			chunks = new ColorChunk[numColumns * numRows];
			for (int i = 0; i < chunks.Length; ++i) chunks[i] = new ColorChunk();
		}

		public ColorChunk GetChunk(int x, int y) { return x < 0 || y < 0 || x >= numColumns || y >= numRows ? null : chunks[y * numColumns + x]; }
		public bool IsEmpty { get { foreach (var c in chunks) if (c.colors.Length > 0) return false; return true; } }

		// Sets the colour of corner (x, y) in every chunk that shares it.
		public void SetColor(int x, int y, Color color)
		{
			for (int cy = Mathf.Max(0, (y - 1) / divY); cy <= y / divY && cy < numRows; ++cy)
				for (int cx = Mathf.Max(0, (x - 1) / divX); cx <= x / divX && cx < numColumns; ++cx)
				{
					int lx = x - cx * divX, ly = y - cy * divY;
					if (lx < 0 || ly < 0 || lx > divX || ly > divY) continue;
					ColorChunk c = chunks[cy * numColumns + cx];
					if (c.colors.Length == 0)
					{
						c.colors = new Color32[(divX + 1) * (divY + 1)];
						for (int i = 0; i < c.colors.Length; ++i) c.colors[i] = clearColor;
					}
					c.colors[ly * (divX + 1) + lx] = color;
					c.Dirty = true;
				}
		}
	}

	public static class BuilderUtil
	{
		public static void GetLoopOrder(tk2dTileMapData.SortMethod sortMethod, int w, int h, out int x0, out int x1, out int dx, out int y0, out int y1, out int dy)
		{
			bool rightToLeft = sortMethod == tk2dTileMapData.SortMethod.BottomRight || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			bool topToBottom = sortMethod == tk2dTileMapData.SortMethod.TopLeft || sortMethod == tk2dTileMapData.SortMethod.TopRight;
			if (rightToLeft) { x0 = w - 1; x1 = -1; dx = -1; } else { x0 = 0; x1 = w; dx = 1; }
			if (topToBottom) { y0 = h - 1; y1 = -1; dy = -1; } else { y0 = 0; y1 = h; dy = 1; }
		}
	}
}
