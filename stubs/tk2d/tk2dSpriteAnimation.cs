// Stand-in for 2D Toolkit 1.x's sprite animation library (tk2dSpriteAnimation, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame).
using UnityEngine;

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Index of the named clip, or -1.
	public int GetClipIdByName(string name)
	{
		for (int i = 0; i < clips.Length; ++i)
			if (clips[i] != null && clips[i].name == name) return i;
		return -1;
	}

	// Host helper: an asset library holding the given clips.
	public static tk2dSpriteAnimation Create(params tk2dSpriteAnimationClip[] clips)
	{
		var a = Engine.MakeAsset(new GameObject("SpriteAnimation")).AddComponent<tk2dSpriteAnimation>();
		a.clips = clips;
		return a;
	}
}

[System.Serializable]
public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, Single }

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public int loopStart;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationClip() { }

	// Host helper: frames showing sprite ids 0..frameCount-1 of the sprite's own collection.
	public tk2dSpriteAnimationClip(string name, int frameCount, float fps, WrapMode mode)
	{
		this.name = name; this.fps = fps; wrapMode = mode;
		frames = new tk2dSpriteAnimationFrame[frameCount];
		for (int i = 0; i < frameCount; ++i) frames[i] = new tk2dSpriteAnimationFrame { spriteId = i };
	}
}

[System.Serializable]
public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = "";
	public int eventInt;
	public float eventFloat;
}
