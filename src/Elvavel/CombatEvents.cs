/*
 * Callback contract for combat events. Several callbacks come in pairs, such as death and kill or
 * damage given and taken, and each pair passes the same two actors in opposite order.
 */
namespace Elvavel
{
	public interface CombatEvents
	{
		void OnDeath(Actor deadActor, Actor killingActor);

		void OnKill(Actor killingActor, Actor deadActor);

		void OnLevelUp(Actor actor);

		void OnCritical(Actor attackingActor, Actor defendingActor);

		void OnEvade(Actor evadingActor, Actor evadedActor);

		void OnMiss(Actor missingActor, Actor missedActor);

		void OnDamageGiven(Actor actorThatGaveDamage, Actor actorThatTookDamage, float damageAmount);

		void OnDamageTaken(Actor actorThatTookDamage, Actor actorThatGaveDamage, float damageAmount);

		void OnMagicBlast(Actor actorThatGaveDamage, float damageAmount);

		void OnDrainLife(Actor actorThatGaveDamage, float damageAmount);

		/// <summary>
		/// The amount is passed by ref, so any value the implementer writes to it is what the
		/// caller sees after the call returns.
		/// </summary>
		void OnExperienceToGain(Actor actor, ref float experienceToGain);

		void OnExperienceGained(Actor actor, float experienceGained);
	}
}
