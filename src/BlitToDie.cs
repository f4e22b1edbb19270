/*
 * Plays the death effect for an actor. StartToBlit stores the actor's grid cell and XP text and,
 * for non-projectiles, plays the die sound and removes the Actor component. It then flashes the
 * child SpriteRenderer between its tint and a transparent copy. Finally DestroyME spawns blood, an
 * XP popup and any particle, then destroys the object. The cell and XP text are kept in fields
 * because the Actor is already gone when DestroyME runs. If Start found no SpriteRenderer, neither
 * the flash nor the destruction ever starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Elvavel;

public class BlitToDie : MonoBehaviour {

	private tk2dSprite script;
	private GameObject toColor;

	[SerializeField] private int blitTime = 3;
	[SerializeField] private float colorTime = 0.1f;

	private Color coloOn = Color.white;
	private Color coloOff= new Color(1f,1f,1f,0f);


	[SerializeField] private bool isProjectile;
	[SerializeField] private bool leaveBlood = true;

	public string CastSound = "Spell";
	public string DestroySound = "Explode";
	public SpriteRenderer mySprite;

	[SerializeField] private GameObject destroyParticle;

	private int x;
	private int y;

	private string xp;

	// Use this for initialization
	void Start () {
		mySprite = GetComponentInChildren<SpriteRenderer>();

	}

	public void StartToBlit () 
	{

		// Projectiles keep their Actor and skip the die sound. Later they also get no blood and no
		// XP popup.
		if(this.gameObject.GetComponent<Actor>().actorType != TELNODOR.ActorType.Projectile)
			{
				AudioController.Play(this.gameObject.GetComponent<Actor>().DieSound);
				isProjectile = false;

			}
			else
			{
				isProjectile = true;
			}

			// The coordinates are truncated to ints so that DestroyME can still find the map node
			// after the Actor is removed.
			x = (int)GetComponent<Actor>().GetPosition().x; 
			y = (int)GetComponent<Actor>().GetPosition().y; 

			xp = "XP +" + this.gameObject.GetComponent<Actor>().statistics.experienceYield.Current;

			if( !isProjectile)
			{
				Destroy(this.gameObject.GetComponent<Actor>());
			}

			this.gameObject.SetActive(true);


		if(mySprite != null)
		{
			// Both colors keep the sprite's current RGB, so only the alpha flickers.
			coloOn = mySprite.color;
			coloOff = new Color(coloOn.r, coloOn.g, coloOn.b, 0f);
			StartCoroutine(GoBlitUnity());
		}
	}

	IEnumerator GoBlitUnity()
	{
		// Each pass hides the sprite and then shows it, each for colorTime. With the defaults, 3
		// passes × 2 × 0.1 s is about 0.6 s before destruction.
		for(int i = 0; i < blitTime; i++)
		{
			yield return StartCoroutine(GoColoOff());
			yield return StartCoroutine(GoColoOn());
		}

		DestroyME();
		yield return null;
	}

	IEnumerator GoColoOff()
	{
		mySprite.color = coloOff;
		yield return new WaitForSeconds(colorTime);
	}

	IEnumerator GoColoOn()
	{
		mySprite.color = coloOn;
		yield return new WaitForSeconds(colorTime);
	}

	private void DestroyME()
	{

		MapObject myOb = this.gameObject.GetComponent<MapObject>();
		Transform myTransform = this.gameObject.transform;

		if( !isProjectile)
		{
			//Blood
			if(leaveBlood)
			{
				// Blood is added only when the node has no miscellaneous object, so deaths on the
				// same cell never stack blood.
				MapObject myBlood = Framework.map.GetNodeAt(x, y).miscellaneous;

				if( myBlood == null )
				{
					Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, "Blood", x, y, Framework.map);
				}

			}
			//xp
			GameObject xpF = GameData.Instance.MyEffect[0];
			xpF = (GameObject)Instantiate(xpF, myTransform.position, Quaternion.EulerRotation(new Vector3(0f, 0f, 0f)));
			xpF.GetComponentInChildren<ChangeText>().NewText(xp);
		}
		//Crystal

		if(destroyParticle != null)
		{
			GameObject Crystal = destroyParticle;
			Crystal = (GameObject)Instantiate(Crystal, this.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0f, 0f, 0f)));
		}


		Destroy(this.gameObject);
	}
}
