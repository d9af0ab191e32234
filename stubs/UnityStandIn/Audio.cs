// Stand-in for UnityEngine's AudioSource and AudioClip (the Unity engine cannot be had here): the clip, the volume and whether
// it plays are kept, nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1.0f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
