// Stand-in for 2D Toolkit's tk2dSpriteCollectionData: the sprite definitions and materials of a collection.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Material[] materials = new Material[0];

	// Index of the named sprite, or -1.
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; ++i)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
		return -1;
	}

	// Host helper: an asset collection of blank unit quads with the given names, one material.
	public static tk2dSpriteCollectionData Create(params string[] spriteNames)
	{
		var c = Engine.MakeAsset(new GameObject("SpriteCollection")).AddComponent<tk2dSpriteCollectionData>();
		c.spriteDefinitions = System.Array.ConvertAll(spriteNames, n => tk2dSpriteDefinition.Quad(n, 1f, 1f));
		c.materials = new[] { new Material() };
		return c;
	}
}
