// Stand-in for Audio Toolkit's AudioController: a sound device that makes no sound. It keeps what was asked
// (the sounds played, the music playing, the category volumes) for the host and the tests to read.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	public static readonly List<string> playedAudio = new List<string>();
	public static string currentMusic;
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID)
	{
		playedAudio.Add(audioID);
	}

	public static void PlayMusic(string audioID)
	{
		currentMusic = audioID;
	}

	public static void SetCategoryVolume(string name, float volume)
	{
		categoryVolumes[name] = volume;
	}
}
