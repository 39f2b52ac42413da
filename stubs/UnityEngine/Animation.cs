// Stand-in for the Unity engine's legacy animation system (Animation, AnimationClip, AnimationState, AnimationEvent), written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public int intParameter { get; set; }
		public float floatParameter { get; set; }
		public string stringParameter { get; set; }
		public Object objectReferenceParameter { get; set; }
	}

	public sealed class AnimationClip : Object
	{
		internal sealed class Binding { public string path, property; public Type type; public AnimationCurve curve; }
		internal readonly List<Binding> m_Bindings = new List<Binding>();
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public WrapMode wrapMode { get; set; }
		/// <summary>The last key or event time.</summary>
		public float length
		{
			get
			{
				float len = 0f;
				foreach (Binding b in m_Bindings) if (b.curve.length > 0) len = Math.Max(len, b.curve[b.curve.length - 1].time);
				foreach (AnimationEvent e in m_Events) len = Math.Max(len, e.time);
				return len;
			}
		}

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			m_Bindings.RemoveAll(b => b.path == relativePath && b.type == type && b.property == propertyName);
			if (curve != null) m_Bindings.Add(new Binding { path = relativePath ?? "", type = type, property = propertyName, curve = curve });
		}
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); }
	}

	[Serializable]
	public sealed class AnimationState
	{
		[SerializeField] internal string m_Name;
		[SerializeField] internal AnimationClip m_Clip;
		internal float m_LastEval = -1f;
		public string name { get { return m_Name; } }
		public AnimationClip clip { get { return m_Clip; } }
		public bool enabled;
		public int layer;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;
		public float length { get { return m_Clip.length; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] bool m_PlayAutomatically = true;
		[SerializeField] WrapMode m_WrapMode;
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();
		bool m_AutoPlayed;

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public bool isPlaying { get { return m_States.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.m_Name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToList().GetEnumerator(); }

		/// <summary>A clip added under a name in use replaces that state's clip.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
			if (s == null) m_States.Add(s = new AnimationState { m_Name = newName });
			s.m_Clip = clip;
			s.wrapMode = clip.wrapMode;
			s.enabled = false;
			s.time = 0f;
		}
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.m_Name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.m_Clip; }

		public bool Play()
		{
			if (m_Clip == null) return false;
			if (this[m_Clip.name] == null) AddClip(m_Clip, m_Clip.name);
			return Play(m_Clip.name);
		}
		/// <summary>Stops the other states of its layer; a state already playing goes on where it is.</summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States) if (o != s && o.layer == s.layer) Halt(o);
			if (!s.enabled) { s.enabled = true; s.time = 0f; s.m_LastEval = -1f; }
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_States) Halt(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }
		public void Rewind() { foreach (AnimationState s in m_States) { s.time = 0f; s.m_LastEval = -1f; } }
		static void Halt(AnimationState s) { s.enabled = false; s.time = 0f; s.m_LastEval = -1f; }

		/// <summary>Advances the playing states, writes their curves and sends their events.</summary>
		internal void Tick(float dt)
		{
			if (!m_AutoPlayed) { m_AutoPlayed = true; if (m_PlayAutomatically && m_Clip != null && !isPlaying) Play(); }
			// States are not weighted or blended: each enabled state writes its values in full,
			// lower layers first so higher layers overwrite them, whereas Unity mixes states by
			// their weights.
			foreach (AnimationState s in m_States.Where(x => x.enabled).OrderBy(x => x.layer).ToList())
			{
				if (!s.enabled || s.m_Clip == null) continue;
				if (dt <= 0f && s.m_LastEval >= 0f) continue;
				float len = s.length;
				s.time += dt * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : m_WrapMode != WrapMode.Default ? m_WrapMode : WrapMode.Once;
				float t = s.time;
				bool finished = false, wrapped = false;
				if (mode == WrapMode.Loop && len > 0f) { t = s.time % len; wrapped = s.time >= len && t < s.m_LastEval; s.time = t; }
				else if (mode == WrapMode.PingPong && len > 0f) t = Mathf.PingPong(s.time, len);
				else if (t >= len - 1e-4f) { t = len; finished = mode == WrapMode.Once; }
				Sample(s.m_Clip, t);
				float from = s.m_LastEval;
				s.m_LastEval = t;
				if (finished) { s.enabled = false; s.time = 0f; s.m_LastEval = -1f; }
				foreach (AnimationEvent e in s.m_Clip.m_Events.OrderBy(e => e.time).ToList())
				{
					bool hit = wrapped ? e.time > from || e.time <= t : e.time > from && e.time <= t;
					if (hit && !m_Destroyed && gameObject) Fire(e);
				}
			}
		}

		void Fire(AnimationEvent e)
		{
			if (string.IsNullOrEmpty(e.functionName)) { Debug.LogError("AnimationEvent has no function name specified!"); return; }
			if (!Engine.Send(gameObject, e.functionName, e, true, false))
				Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! (" + gameObject.name + ")");
		}

		void Sample(AnimationClip clip, float t)
		{
			foreach (var group in clip.m_Bindings.GroupBy(b => b.path).ToList())
			{
				Transform target = group.Key.Length == 0 ? transform : transform.Find(group.Key);
				if (target == null) continue;
				Vector3 pos = target.localPosition, scale = target.localScale;
				Quaternion rot = target.localRotation;
				bool setPos = false, setRot = false, setScale = false;
				foreach (AnimationClip.Binding b in group)
				{
					float v = b.curve.Evaluate(t);
					// Only local position, rotation and scale curves and renderer _Color channels
					// reach the object, whatever component type the binding names, while Unity's
					// legacy animation can drive other animatable properties of the bound
					// component.
					string p = b.property.StartsWith("m_") ? char.ToLower(b.property[2]) + b.property.Substring(3) : b.property;
					switch (p)
					{
						case "localPosition.x": pos.x = v; setPos = true; break;
						case "localPosition.y": pos.y = v; setPos = true; break;
						case "localPosition.z": pos.z = v; setPos = true; break;
						case "localRotation.x": rot.x = v; setRot = true; break;
						case "localRotation.y": rot.y = v; setRot = true; break;
						case "localRotation.z": rot.z = v; setRot = true; break;
						case "localRotation.w": rot.w = v; setRot = true; break;
						case "localScale.x": scale.x = v; setScale = true; break;
						case "localScale.y": scale.y = v; setScale = true; break;
						case "localScale.z": scale.z = v; setScale = true; break;
						default: SampleMaterial(target, p, v); break;
					}
				}
				if (setPos) target.localPosition = pos;
				if (setRot) target.localRotation = rot;
				if (setScale) target.localScale = scale;
			}
		}

		static void SampleMaterial(Transform target, string property, float v)
		{
			Renderer r = target.renderer;
			if (r == null || !property.Contains("_Color.")) return;
			Color c = r.material.color;
			switch (property[property.Length - 1])
			{
				case 'r': c.r = v; break;
				case 'g': c.g = v; break;
				case 'b': c.b = v; break;
				case 'a': c.a = v; break;
			}
			r.material.color = c;
		}
	}
}
