/*
 * Keeps two volume sliders and the AutoBar toggle in step with Main. Init loads them, the Change
 * handlers apply volume while the sliders are dragged, and Finish stores, applies and saves
 * everything before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using Elvavel;

/// <summary>
/// In-game copy of UISettings. It has no erase option and closes through ELVAVEL_UI instead of the
/// start menu.
/// </summary>
public class UISettingsInGame : MonoBehaviour {

	/// <summary>
	/// Slider 0 drives the SFX category and slider 1 the Music category.
	/// </summary>
	[SerializeField] private Slider[] MySliders;
	[SerializeField] private Toggle LifeTogle;

	// Use this for initialization
	void Start () {
		Init();
	}

	public void Init()
	{
		MySliders[0].value  = Main.SoundVolume;
		MySliders[1].value  = Main.MusicVolume;

		if(Main.AutoBar)
		{
			LifeTogle.isOn = true;
		}
		else
		{
			LifeTogle.isOn = false;
		}
	}

	public void Finish()
	{
		Main.SoundVolume = MySliders[0].value;
		Main.MusicVolume = MySliders[1].value;
		AudioController.SetCategoryVolume("Music", Main.MusicVolume);
		AudioController.SetCategoryVolume("SFX", Main.SoundVolume);

		if(LifeTogle.isOn)
		{
			Main.AutoBar = true;
		}
		else
		{
			Main.AutoBar = false;
		}

		
		SaveGame.PlayerPref();
		ELVAVEL_UI.instance.CloseSettings();
		AudioController.Play("Click");
	}

	public void ChangeMusic()
	{
		Main.MusicVolume = MySliders[1].value;
		AudioController.SetCategoryVolume("Music", Main.MusicVolume);
	}

	public void ChangeSound()
	{
		Main.SoundVolume = MySliders[0].value;
		AudioController.SetCategoryVolume("SFX", Main.SoundVolume);
		// The click plays after the new SFX volume is set, so it previews the chosen level.
		AudioController.Play("Click");
	}
}
