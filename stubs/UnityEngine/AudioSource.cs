// Stand-in for the Unity engine's AudioSource: plays nothing, prints each request (one line).
namespace UnityEngine
{
	public class AudioSource
	{
		/// <summary>The sound to play (Unity: an AudioClip), by name.</summary>
		public string clip;
		public bool loop;
		public float volume = 1;

		public void Play()
		{
			System.Console.WriteLine("[AudioSource.Play] " + clip + (loop ? " (loop)" : "") + " volume " + volume);
		}
	}
}
