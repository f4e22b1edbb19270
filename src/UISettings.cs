/*
 * Start-menu settings panel. Init copies Main's volumes and AutoBar flag into the controls, and
 * the Change handlers apply volume live as the sliders move. Finish writes everything back, saves
 * with SaveGame.PlayerPref and closes through UIStart. EraseScore opens a confirmation; EraseYes
 * clears the death stats and fallen heroes, then saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour {

	/// <summary>
	/// Index 0 is the SFX volume and index 1 the music volume. Init, Finish and both Change
	/// handlers depend on this order.
	/// </summary>
	[SerializeField] private Slider[] MySliders;
	[SerializeField] private UIStart myStartMenu;
	[SerializeField] private GameObject questionErase;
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
		myStartMenu.CloseSettings();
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
		AudioController.Play("Click");
	}

	public void EraseScore()
	{
		questionErase.SetActive(true);
	}

	public void EraseYes()
	{
		questionErase.SetActive(false);
		AudioController.Play("DeBuff");
		// Clearing only changes memory until PlayerPref saves it below.
		Main.ListDeathStats.Clear();
		Main.FallenHeroes.Clear();
		SaveGame.PlayerPref();
	}

	public void EraseNo()
	{
		questionErase.SetActive(false);
		AudioController.Play("NotGod");
	}


}
