/*
 * Applies the projectile behaviour to spells. Each update, the owner strikes the first actor of
 * another faction on its own tile with a rune magic attack, then goes idle and has its map object
 * destroyed. If there is no such actor, it steps along a path toward the destination. A missing
 * path or an unwalkable next node also ends the object in the same way. The destination is saved
 * as two integers and read back in that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/AI/AI_Spells")]
    public class AI_Spells : AI
    {
        public Vector2 destination;

        public AI_Spells()
        {

        }

        public override void OnUpdate()
        {
            //Get a path from point A to point B
            Path path = PathFindSystem.FindPath(owner.GetPosition(), destination, true, true, true);
            // The owner's position is truncated to integer tile coordinates before the actor
            // query, so an owner at (2.9, 4.1) checks tile (2, 4).
            List<Actor> actorList = Framework.map.GetActorsAt((int)owner.GetPosition().x, (int)owner.GetPosition().y);
            for (int i = 0; i < actorList.Count; i++)
            {
                if (!actorList[i].CompareActorFaction(owner))
                {
                    //Attack the actor
                    Combat.Perform(owner, actorList[i], 1, TELNODOR.attackType.Rune, TELNODOR.damageType.Magic);
                    //Clear the action
                    owner.SetAction<Action_Idle>();
                    Framework.DestroyMapObject(owner.GetMapObject());
                    return;
                }
            }
            if (path.GetDistance() == 0) //If there is no path available, then the owner <actor> will "Idle"
            {
                owner.SetAction<Action_Idle>();
                Framework.DestroyMapObject(owner.GetMapObject());
            }
            else
            {
                Vector2 nextMove = path.GetNextPoint();
                // The next point is checked against the map before moving; if it cannot be
                // entered, the spell is removed rather than kept in place.
                if (Framework.map.IsNodeWalkable((int)nextMove.x, (int)nextMove.y, true, false, false, true))
                {
                    owner.SetAction<Action_MoveTo>(nextMove);
                }
                else
                {
                    owner.SetAction<Action_Idle>();
                    Framework.DestroyMapObject(owner.GetMapObject());
                }
            }
        }

        public override string Serialize(Framework.LoadStyle loadStyle)
        {
            string saveLine = string.Empty;
            saveLine += string.Empty + (int)destination.x + " " + (int)destination.y + " " + "|";

            return saveLine;
        }
        public override void Deserialize(Framework.LoadStyle loadStyle, string fileLine)
        {
            // The same line is passed to the base class before its first two space-separated
            // tokens are parsed as the destination's x and y.
            base.Deserialize(loadStyle, fileLine);

            string[] buffer = fileLine.Split(' ');

            destination.x = int.Parse(buffer[0]);
            destination.y = int.Parse(buffer[1]);
        }
    }
}
