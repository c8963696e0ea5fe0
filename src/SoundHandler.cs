using UnityEngine;

/// <summary>
/// Acts on every audio source in the scene: one-shot sounds are stopped, looping ones muted.
/// </summary>
public static class SoundHandler {

	public static void StopAllSounds()
	{
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
		{
			if (source.isPlaying && !source.loop)
			{
				source.Stop();
			}
		}
	}

	public static void MuteLoopingSounds(bool mute)
	{
		foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
		{
			if (source.loop)
			{
				source.mute = mute;
			}
		}
	}
}
