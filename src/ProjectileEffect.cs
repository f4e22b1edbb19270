/*
 * Plays a projectile's ending: it spawns the optional destroyParticle, plays the DestroySound clip
 * through AudioController, then blinks the sprite and destroys the object. GoBlitUnity runs
 * GoColoOff and GoColoOn in turn blitTime times, each holding for colorTime, so with the defaults
 * the blink lasts 3 × 2 × 0.1 = 0.6 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ProjectileEffect : MonoBehaviour
{
    #pragma warning disable 0649

    private GameObject toColor;
    public SpriteRenderer mySprite;
    [SerializeField] private GameObject destroyParticle;
    private int x, y;
    [SerializeField] private int blitTime = 3;
    [SerializeField] private float colorTime = 0.1f;
    private bool isProjectile = true;
    private Color coloOn = Color.white;
    private Color coloOff = new Color(1f, 1f, 1f, 0f);

    #pragma warning restore 0649

    public string CastSound = "Spell";
    public string DestroySound = "Explode";

    public void StartToBlit()
    {
        if(destroyParticle != null)
        {
            var part = destroyParticle;
            part = Instantiate(part, gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0)));
        }
        AudioController.Play(DestroySound);
        // Without a sprite no blink coroutine starts, so this object is not destroyed here.
        if (mySprite != null)
        {
            // The off colour keeps the sprite's current tint and only drops the alpha, so the
            // blink restores the tint it found.
            coloOn = mySprite.color;
            coloOff = new Color(coloOn.r, coloOn.g, coloOn.b, 0f);
            StartCoroutine(GoBlitUnity());
        }   
    }

    IEnumerator GoBlitUnity()
    {
        for (int i = 0; i < blitTime; i++)
        {
            // Each yield waits for the nested coroutine to finish, so the off and on phases never
            // overlap.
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
        Destroy(gameObject);
    }

}
