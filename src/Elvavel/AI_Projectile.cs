/*
 * Moves a single-tile attack object toward a stored destination, one step per update, and resolves
 * it on contact. Each OnUpdate first looks for an actor of another faction on the owner's tile; if
 * it finds one, it performs a ranged classic attack, sets the owner idle and destroys its map
 * object. Otherwise it follows the next point of a freshly computed path. The object is also idled
 * and destroyed when no path exists or the next node is not walkable. Serialize and Deserialize
 * store the destination as two integers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Elvavel
{
    [AddComponentMenu("Scripts/Elvavel/AI/AI_Projectile")]
    public class AI_Projectile : AI
    {
        public Vector2 destination;

        public AI_Projectile()
        {

        }

        public override void OnUpdate()
        {
            //Get a path from point A to point B
            Path path = PathFindSystem.FindPath(owner.GetPosition(), destination, true, true, true);
            List<Actor> actorList = Framework.map.GetActorsAt((int)owner.GetPosition().x, (int)owner.GetPosition().y);
            for (int i = 0; i < actorList.Count; i++)
            {
                // Only the first actor of a different faction is hit, because the method returns
                // right after destroying the object.
                if (!actorList[i].CompareActorFaction(owner))
                {
                    Debug.Log(actorList[i]);
                    //Attack the actor
                    Combat.Perform(owner, actorList[i], 1, TELNODOR.attackType.Ranged, TELNODOR.damageType.Classic);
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
            // Coordinates are truncated to ints, so a destination of (3.7, 5) is written as "3 5
            // |".
            saveLine += string.Empty + (int)destination.x + " " + (int)destination.y + " " + "|";

            return saveLine;
        }
        public override void Deserialize(Framework.LoadStyle loadStyle, string fileLine)
        {
            base.Deserialize(loadStyle, fileLine);

            string[] buffer = fileLine.Split(' ');

            // Reads the first two space-separated tokens in the layout Serialize writes; the
            // trailing "|" token is not read.
            destination.x = int.Parse(buffer[0]);
            destination.y = int.Parse(buffer[1]);
        }
    }
}
