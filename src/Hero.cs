/*
 * Builds the player's visible hero image when the object starts and registers it as the active
 * hero. A separate method turns on the effect object that matches the hero's attack element.
 */
using UnityEngine;
using Elvavel;

public class Hero : MonoBehaviour
{
	void Start ()
	{
		InitHero();
	}
	GameObject toLoad;
	GameObject[]Effects;


	void InitHero(){
		// The existing first child is removed so that the loaded prefab becomes the hero's image
		// child.
		Destroy(gameObject.transform.GetChild(0).gameObject);
		string myClass=Main.ActiveHeroStats.HeroClass.ToString();
		string myGender=Main.ActiveHeroStats.HeroGender.ToString().Substring (0,1);
		// The prefab name joins the class name with the first letter of the gender, e.g. class X
		// with gender Female gives Actor_XF.
		toLoad = Resources.Load("Prefabs/Heroes/Actor_"+myClass+myGender) as GameObject;
		GameObject myImageChild = Instantiate(toLoad, gameObject.transform.position, Quaternion.identity);
		myImageChild.transform.parent=gameObject.transform;
		myImageChild.transform.localPosition = new Vector3(0, 0, 0);
		gameObject.GetComponent<MapObject>().spriteRendererRef[0]=myImageChild.GetComponent<SpriteRenderer>();
		gameObject.GetComponent<Actor>().Child=myImageChild;
		Main.ActiveHero=gameObject.GetComponent<Actor>();
		// The experience bar is updated only outside the editor state.
		if (Main.MyState!=TELNODOR.GameState.Editor){
			ELVAVEL_UI.instance.SetPlayerXP(Main.ActiveHero.experienceSystem.experience, Main.ActiveHero.experienceSystem.ToNext(), Main.ActiveHero.experienceSystem.level);
		}
	}

	public void InitEffect(){
		for(int i=0;i<Effects.Length;i++){
			Effects[i].SetActive(false);
		}
		if (Main.ActiveHero.AttackElement!=0){
			// An element value of 0 leaves every effect off, while a value n turns on
			// Effects[n-1].
			Effects[(int)Main.ActiveHero.AttackElement-1].SetActive(true);	
		}
	}
}
