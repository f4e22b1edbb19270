/*
 * Runs a turn loop over every actor registered on the map. The loop is kept as a resumable
 * iterator that pauses whenever an actor needs player input or a full turn ends. SetMapRef must be
 * called before the first Perform. Each pass gives every actor energy and lets those at or above
 * the threshold act until they fall below it. Every tenth pass fires OnTurnEnd for all actors and
 * counts one turn.
 */
using System.Collections.Generic;

namespace Elvavel
{
    public class TurnBasedSystem
    {
        public enum TurnState
        {
            NotYetPerformed = 0,
            ActorRequiresUserInput = 1,
            MainActorDestroyed = 2,
            TurnEnded = 3
        }

        public const int ENERGY_PER_MINI_TURN = 100;
        public const int ENERGY_THRESHOLD = 1000;

        IEnumerator<TurnState> iterator;
        int miniTurnCounter = 0;
        Map mapRef;
        public Actor CurrentActor { get; private set; }

        public void SetMapRef(Map mapRef)
        {
            this.mapRef = mapRef;
        }

        /// <summary>
        /// Executes a mini-turn (where a single actor has a chance to do something), and returns what state the turn system should be in. (Waiting on user input, etc...)
        /// </summary>
        public TurnState Perform()
        {
            if (iterator == null)
            {
                // The iterator is created once and kept, so later calls resume where the previous
                // yield stopped, including partway through an actor that is waiting for input.
                iterator = ProcessMiniTurn().GetEnumerator();
            }
            iterator.MoveNext();
            if (iterator == null)
            {
                return TurnState.NotYetPerformed;
            }
            return iterator.Current;
        }

        IEnumerable<TurnState> ProcessMiniTurn()
        {
            while (true)
            {
                //Collect the actors from our map.
                List<Actor> actors = new List<Actor>();
                // The actor list is rebuilt on every pass, so actors added or removed since the
                // last pass are picked up.
                foreach (var kvp in mapRef.registeredActorsRef)
                {
                    actors.Add(kvp.Value);
                }

                actors.Sort(CompareActorsByEnergy);

                //Iterate actors and give them each a turn.
                for (int i = 0; i < actors.Count; ++i)
                    {
                    Statistics sToCheck = actors[i].GetTotalStatistics();
                    if (sToCheck.health.ReachedMin())
                    {
                        Framework.DestroyMapObject(actors[i].GetMapObject());
                        continue;
                    }
                    CurrentActor = actors[i];
                    CurrentActor.statistics.energy.Modify(ENERGY_PER_MINI_TURN);
                    // An actor starting at 0 energy needs ten passes of 100 to reach 1000. It then
                    // keeps acting, paying each action's cost, until its energy drops below 1000.
                    while (CurrentActor.statistics.energy.Current >= ENERGY_THRESHOLD)
                    {
                        //Check if the actor wants to calculate actions, or requires user input.
                        if (CurrentActor.requiresUserInput == true)
                        {
                            // Execution resumes here on the next Perform call and goes on to
                            // PerformAction for this actor.
                            yield return TurnState.ActorRequiresUserInput;
                        }
                        else
                        {
                            CurrentActor.ComputeAction();
                        }

                        //Perform the actions
                        CurrentActor.PerformAction();
                        CurrentActor.statistics.energy.Modify(-CurrentActor.GetActionCost());
                    }
                }

                //Process a turn passed once every 10 mini turns.
                if (++miniTurnCounter == 10)
                {
                    miniTurnCounter = 0;
                    for (int i = 0; i < actors.Count; ++i)
                    {
                        if (actors[i] != null)
                        {
                            actors[i].OnTurnEnd();
                        }
                    }
                    ++Main.ActiveHeroStats.NumTurn;

                    yield return TurnState.TurnEnded;
                }
            }
        }

        /// <summary>
        /// Returns 1 when a has less energy, so List.Sort places higher-energy actors first.
        /// </summary>
        static int CompareActorsByEnergy(Actor a, Actor b)
        {
            if (a.statistics.energy.Current < b.statistics.energy.Current)
            {
                return 1;
            }
            if (a.statistics.energy.Current > b.statistics.energy.Current)
            {
                return -1;
            }
            return 0;
        }
    }
}
