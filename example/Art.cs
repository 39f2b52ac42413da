// Placeholder art for the objects the host builds: blank sprites carrying the sprite and clip names the scripts ask for, silent clips.
using UnityEngine;

public static class Art
{
	/// <summary>A new object under parent at local (x, y, z).</summary>
	public static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A prefab (asset) object.</summary>
	public static GameObject Prefab(string name) { return Engine.MakeAsset(new GameObject(name)); }

	/// <summary>A sprite whose collection holds these names; the first is shown.</summary>
	public static tk2dSprite Sprite(GameObject go, params string[] names)
	{
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.Collection = tk2dSpriteCollectionData.Create(names.Length > 0 ? names : new[] { go.name });
		return sprite;
	}

	/// <summary>An animated sprite with one clip per name, each showing the sprite of its own name for two frames at 10 fps;
	/// "name*" loops, "name!" is a single frame, other clips play once. The first clip is the current one.</summary>
	public static tk2dAnimatedSprite Animated(GameObject go, params string[] clips)
	{
		tk2dAnimatedSprite sprite = go.AddComponent<tk2dAnimatedSprite>();
		string[] names = System.Array.ConvertAll(clips, c => c.TrimEnd('*', '!'));
		sprite.Collection = tk2dSpriteCollectionData.Create(names);
		tk2dSpriteAnimationClip[] list = new tk2dSpriteAnimationClip[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			bool single = clips[i].EndsWith("!");
			list[i] = new tk2dSpriteAnimationClip(names[i], single ? 1 : 2, 10f,
				clips[i].EndsWith("*") ? tk2dSpriteAnimationClip.WrapMode.Loop : single ? tk2dSpriteAnimationClip.WrapMode.Single : tk2dSpriteAnimationClip.WrapMode.Once);
			foreach (tk2dSpriteAnimationFrame frame in list[i].frames) frame.spriteId = i;
		}
		sprite.anim = tk2dSpriteAnimation.Create(list);
		return sprite;
	}

	public static tk2dTextMesh Text(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		return Obj(name, parent, x, y, z).AddComponent<tk2dTextMesh>();
	}

	public static BoxCollider Box(GameObject go, float sx = 1f, float sy = 1f, float sz = 1f)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(sx, sy, sz);
		return box;
	}

	public static AudioClip Sound(string name, float length = 0.5f) { return AudioClip.Create(name, length); }

	/// <summary>A legacy clip setting local y from 0 to dy over length seconds, with an event at its end.</summary>
	public static AnimationClip MoveClip(float length, float dy, string endEvent = null)
	{
		AnimationClip clip = new AnimationClip();
		clip.SetCurve("", typeof(Transform), "localPosition.y", AnimationCurve.Linear(0f, 0f, length, dy));
		if (endEvent != null) clip.AddEvent(new AnimationEvent { functionName = endEvent, time = length });
		return clip;
	}
}
