// Stand-in for the Unity engine: audio (AudioClip, AudioSource) holds its values and plays nothing; a clip with no file is a silent placeholder (see Resources.Load).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	/// <summary>Keeps the clip and loop it is given; Play, PlayOneShot and Stop sound nothing.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip p_clip)
		{
		}

		public void Stop()
		{
		}
	}
}
