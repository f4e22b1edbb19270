/*
 * Cycles a trap on its turn ends: active for two, then inactive for two, with both phases sharing
 * one counter.
 */
using UnityEngine;
using TELNODOR;
using Elvavel;

public class TrapActorScript : ELVAVEL_ScriptCallback
{
    private int counter = 0;
    public override void OnTurnEnd()
    {
        if(owner.isActive)
        {
            // While the trap is active, the first tick shows sprite 0 and the second switches to
            // sprite 1 and deactivates it. While it is inactive, the second tick reactivates it.
            counter += 1;
            if (counter == 2)
            {
                counter = 0;
                owner.isActive = false;
                owner.GetMapObject().spriteRendererRef[0].sprite = owner.GetMapObject().spriteRef[1];
            }
            if (counter == 1)
            {
                owner.GetMapObject().spriteRendererRef[0].sprite = owner.GetMapObject().spriteRef[0];
            }
        }
        else
        {
            counter += 1;
            if (counter == 2)
            {
                counter = 0;
                owner.isActive = true;
            }
        }
    }
}
