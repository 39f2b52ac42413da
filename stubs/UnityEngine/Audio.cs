// Stand-in for the Unity engine's audio: clips have a length and sources keep their playing state against the host's clock; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>Host-facing: a silent clip of the given length in seconds.</summary>
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public sealed class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f, m_MinDistance = 1f, m_MaxDistance = 500f;
		[SerializeField] bool m_Loop;
		bool m_Playing, m_Paused;
		float m_Start, m_Offset;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
		public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
		public float time { get { return m_Paused || !m_Playing ? m_Offset : m_Offset + Time.realtimeSinceStartup - m_Start; } }

		/// <summary>Playing until the clip's length has passed, unless looping, stopped or paused.</summary>
		public bool isPlaying { get { return m_Playing && !m_Paused && m_Clip != null && (m_Loop || time < m_Clip.length); } }

		/// <summary>Resumes a paused source, else starts from the beginning.</summary>
		public void Play()
		{
			if (!m_Paused) m_Offset = 0f;
			m_Playing = true;
			m_Paused = false;
			m_Start = Time.realtimeSinceStartup;
		}
		public void Pause() { if (m_Playing && !m_Paused) { m_Offset = time; m_Paused = true; } }
		public void Stop() { m_Playing = m_Paused = false; m_Offset = 0f; }

		/// <summary>Plays on a temporary source that removes itself when the clip ends.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			if (clip == null) return;
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}
}
