/*
 * Plays a one-shot clip only when sound is enabled in settings.
 */
using UnityEngine;

namespace Politics
{
	public static class Audio
	{
		internal static void Play(AudioClip c)
		{
			if (Settings.Data.Sound)
			{
				Lib.Audio.Source.PlayOneShot(c);
			}
		}
	}
}
