// Stand-in for Audio Toolkit's AudioController: a sound device that makes no sound. It keeps what was asked of
// it: the last sound, the music and the category volumes.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static string lastSound, music;
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID)
	{
		lastSound = audioID;
	}

	public static void PlayMusic(string audioID)
	{
		music = audioID;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}
}
