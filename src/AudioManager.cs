using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;

	public AudioSource Source;
	public AudioClip[] Clips;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Plays clip id; with stop the sound playing before is cut first.
	/// </summary>
	public static void Play(int id, bool stop = true)
	{
		if (stop)
			instance.Source.Stop();
		instance.Source.PlayOneShot(instance.Clips[id]);
	}
}
