// Stand-in for 2D Toolkit 1.x's tk2dAnimatedSprite: plays clips of a library by advancing frames with Time.deltaTime.
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
	public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

	public tk2dSpriteAnimation anim;
	public int clipId;
	public bool playAutomatically;
	[System.NonSerialized] public AnimationCompleteDelegate animationCompleteDelegate;
	[System.NonSerialized] public AnimationEventDelegate animationEventDelegate;

	tk2dSpriteAnimationClip clip;
	bool playing;
	float clipTime;   // in frames since the clip's start
	int lastStep;     // last frame step whose frame was shown and whose event was sent
	int serial;       // bumped by every Play/Stop, so a delegate that replays ends the old clip's work

	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public bool isPlaying() { return playing; }

	void Start() { if (playAutomatically) Play(); }

	public void Play()
	{
		if (anim != null && clipId >= 0 && clipId < anim.clips.Length) Play(anim.clips[clipId], clipId, 0f);
	}

	public void Play(string name) { Play(name, 0f); }

	public void Play(string name, float clipStartTime)
	{
		int id = anim != null ? anim.GetClipIdByName(name) : -1;
		if (id < 0) { Debug.LogError("tk2dAnimatedSprite: no clip \"" + name + "\" on " + gameObject.name); return; }
		Play(anim.clips[id], id, clipStartTime);
	}

	void Play(tk2dSpriteAnimationClip c, int id, float startTime)
	{
		serial++;
		clipId = id; clip = c; playing = true;
		clipTime = Mathf.Max(0f, startTime) * c.fps;
		int step = Step();
		lastStep = step - 1;  // the start frame's event goes out in the next Update
		if (c.frames.Length > 0) ShowFrame(FrameAt(step));
	}

	public void Stop() { serial++; playing = false; }

	int Step()
	{
		int step = Mathf.FloorToInt(clipTime);
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once) return Mathf.Min(step, clip.frames.Length - 1);
		return clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single ? 0 : step;
	}

	int FrameAt(int step)
	{
		int n = clip.frames.Length;
		switch (clip.wrapMode)
		{
			case tk2dSpriteAnimationClip.WrapMode.Loop: return step % n;
			case tk2dSpriteAnimationClip.WrapMode.LoopSection:
				int ls = Mathf.Clamp(clip.loopStart, 0, n - 1);
				return step < ls ? step : ls + (step - ls) % (n - ls);
			case tk2dSpriteAnimationClip.WrapMode.PingPong:
				if (n < 2) return 0;
				int m = step % (2 * n - 2);
				return m < n ? m : 2 * n - 2 - m;
			case tk2dSpriteAnimationClip.WrapMode.Single: return 0;
			default: return Mathf.Min(step, n - 1);
		}
	}

	void ShowFrame(int i)
	{
		if (i < 0 || i >= clip.frames.Length) return;
		var f = clip.frames[i];
		if (f.spriteCollection != null) Collection = f.spriteCollection;
		spriteId = f.spriteId;
	}

	void Update()
	{
		if (!playing || clip == null) return;
		int n = clip.frames.Length;
		if (n == 0) { playing = false; return; }
		bool once = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once, single = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single;
		clipTime += Time.deltaTime * clip.fps;
		int step = Step();
		if (!once && !single && step - lastStep > n) lastStep = step - n;
		int s = serial;
		var c = clip;
		while (lastStep < step)
		{
			lastStep++;
			int i = FrameAt(lastStep);
			ShowFrame(i);
			if (c.frames[i].triggerEvent && animationEventDelegate != null)
			{
				animationEventDelegate(this, c, c.frames[i], i);
				if (s != serial) return;
			}
		}
		if (single || (once && clipTime >= n))
		{
			playing = false;
			serial++;
			if (animationCompleteDelegate != null) animationCompleteDelegate(this, clipId);
		}
	}
}
