using UnityEngine;
using TELNODOR;

namespace Elvavel
{
    /// <summary>
    /// For any script that wants to act as a script component for a MapObject,
    /// they can derive from this class and override the methods they care about.
    /// </summary>
    public class ELVAVEL_ScriptCallback
    {
        /// <summary>
        /// Both fields are only set by SetMapObject, so callbacks running before it see null here.
        /// </summary>
        protected MapObject mapObject;
        protected Actor owner;



        public void SetMapObject(MapObject mapObject)
        {
            this.mapObject = mapObject;
            // owner is null when the MapObject has no Actor component, and every override that
            // touches owner relies on one being there.
            owner = this.mapObject.GetComponent<Actor>();
        }

        /// <summary>
        /// Called after a MapObject is created from CreateMapObject and the script has been added to the MapObject
        /// </summary>
        public virtual void OnCreated()
        {

        }

        /// <summary>
        /// Called after the turn based system has performed all enabled actor's turns.
        /// </summary>
        public virtual void OnTurnEnd()
        {

        }

        /// <summary>
        /// Called after an item is added to an inventory.
        /// </summary>
        public virtual void OnItemAdded(Item itemAdded)
        {

        }

        /// <summary>
        /// The hooks below are matched by name through reflection, so renaming one silently stops
        /// its overrides from being called.
        /// </summary>
        public virtual void OnLevelUp()
        {

        }

        public virtual void OnDeath(Actor killingActor)
        {

        }

        public virtual void OnKill(Actor deadActor)
        {

        }

        public virtual void OnCritical(Actor defendingActor)
        {

        }

        public virtual void OnEvade(Actor defendingActor)
        {

        }

        public virtual void OnMiss(Actor missingActor)
        {

        }

        public virtual void OnDamageGiven(Actor defendingActor, float damage)
        {

        }

        public virtual void OnMagicBlast(Actor attackingActor, float damage)
        {

        }

        public virtual void OnDrainLife(Actor attackingActor, float damage)
        {

        }

        public virtual void OnDamageTaken(Actor defendingActor, float damage)
        {

        }

        public virtual void OnExperienceToGain(float experienceToGain)
        {

        }

        /// <summary>
        /// Called after experience is actually gained and added to the experience system attached to the MapObject.
        /// </summary>
        public virtual void OnExperienceGained(float experienceGained)
        {

        }
    }
}
