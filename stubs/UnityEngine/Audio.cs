// Stand-in for the engine's audio types: AudioSource keeps its play state (nothing is heard),
// AudioClip has a length, AudioListener.volume is the master volume.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
		public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		bool playing, paused;
		float startedAt;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		/// <summary>How many times Play was called, and the clips given to PlayOneShot, in order.</summary>
		public int playCount { get; private set; }
		public readonly List<AudioClip> oneShots = new List<AudioClip>();

		public bool isPlaying => playing && !paused && clip != null && (loop || Time.time - startedAt < clip.length);
		public void Play() { playing = true; paused = false; startedAt = Time.time; playCount++; }
		public void PlayOneShot(AudioClip clip) => oneShots.Add(clip);
		public void PlayOneShot(AudioClip clip, float volumeScale) => oneShots.Add(clip);
		public void Stop() { playing = false; paused = false; }
		public void Pause() => paused = true;
	}
}
