/*
 * Drives one grid actor in a turn-based game. It holds the actor's stats, flags, inventory and
 * action list, chooses and runs one action per turn, and animates a visual child object while the
 * root glides toward a logical destination. A turn runs as ComputeAction, which clears the pending
 * action and lets the AI pick one through SetAction, then GetActionCost and PerformAction, and
 * finally OnTurnEnd. Combat events are passed to the map object's script and to the inventory, and
 * deaths update the shared achievement counters and the saved table of fallen heroes. Serialize
 * and Deserialize convert the actor to and from one pipe-separated line whose field positions must
 * match.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Elvavel;
using UnityEngine;

namespace Elvavel
{
    // The Actor class, which requires a MapObject. An Actor is a MapObject that can perform AI.
    [AddComponentMenu("Scripts/Elvavel/Actor/Actor")]
    [RequireComponent(typeof(MapObject))]
    [RequireComponent(typeof(AI))]
    [RequireComponent(typeof(LootTable))]
    public class Actor : MonoBehaviour, CombatEvents
    {
        /// <summary>
        /// Set once the death record has been written, so CalcDeadStat runs at most once for this
        /// actor even if OnDeath is raised again.
        /// </summary>
        private bool havedied;
        public int ID;

        [SerializeField] public TELNODOR.typeMob MobType;

        [SerializeField] public TELNODOR.StateEffect Mystate;

        [SerializeField] public TELNODOR.ActorType actorType;

        [SerializeField] public string actorParentName;

        [SerializeField] public float ToHIT;

        [SerializeField] public int Rank;

        [SerializeField] public GameObject lifeBar;

        [SerializeField] public bool isCursed;

        [SerializeField] public bool isPoisoned;

        [SerializeField] public bool isBleeding;

        [SerializeField] public bool isWeak;

        [SerializeField] public bool isFighting;

        [SerializeField] public Statistics statRef;

        [SerializeField] public Sprite spriteRef;

        [SerializeField] public string nameRef;

        [SerializeField] public bool isOnFire;

        [SerializeField] public bool immuneProjectiles;

        /// <summary>
        /// Number of turn ends left before OnTurnEnd removes the actor; -1 means no limit, and then
        /// the counter is never touched.
        /// </summary>
        [SerializeField] public int LifeSpan = -1;

        [SerializeField] public TELNODOR.attackElement AttackElement;

        [SerializeField] public bool isActive = true;

        [SerializeField] public string AttackSound = "Attack";

        [SerializeField] public string DieSound = "Kill";
        /// <summary>
        /// Visual child that every tween here moves. Its local position and scale go back to zero
        /// and one when an animation ends, so the effects never shift the root transform.
        /// </summary>
        public GameObject Child;

        //Add animator
        public Animator myAnimator;

        /// <summary>
        /// Handles of tweens started by the animation methods; MoveIt, PunchIt and FallIn check
        /// them and complete an earlier tween before starting another.
        /// </summary>
        private Tweener myPunch;

        private Tweener myHurt;

        private Tweener myMove;

        private Tweener myFall;

        // This Actor's name
        public bool isNamed;

        [Tooltip("Name of the Actor.")] public string Name;

        // This Actor's faction
        [Tooltip(
            "Refers to the Faction this Actor belongs to, You can check this to determine whether some actors are friends or enemies.")]
        public Faction faction;

        // Whether or not this Actor is the 'main' Actor of the game
        [Tooltip(
            "Whether or not this Actor is the 'main' Actor of the game. Usually refers to the Actor being used by the player.")]
        public bool isTheMainActor;

        /// <summary>
        /// A list which contains all the actions that this actor is capable of doing. It is safe to modify during gameplay.
        /// </summary>
        [Tooltip(
            "A list which contains all the actions that this actor is capable of doing. It is safe to modify during gameplay.")]
        public List<Action> actions = new List<Action>();

        // Whether or not this actor requires user input from the keyboard
        [Tooltip(
            "Whether or not this actor requires input from the user (such as keyboard input), should be true for the main actor.")]
        public bool requiresUserInput;

        // The base statistics for this particular actor
        public Statistics statistics;

        /// <summary>
        /// Stores all the items, consumables or equippables that belong to this Actor.
        /// </summary>
        [Tooltip("Stores all the items, consumables or equippables that belong to this Actor.")]
        public Inventory inventory = new Inventory();

        /// <summary>
        /// Filled in Awake from the required AI component; ComputeAction and OnDamageTaken call
        /// into it.
        /// </summary>
        [HideInInspector] public AI ai;

        // Private members

        // An optional action to perform, only one 
        private Action actionToPerform;

        // An extra data field to pass to the performing action
        private object actionInformation;

        /// <summary>
        /// Cached MapObject, looked up lazily by GetMapObject.
        /// </summary>
        private MapObject mapObjectRef;

        /// <summary>
        /// Initialised in Awake and written as its own field of the save line by Serialize and
        /// Deserialize.
        /// </summary>
        public ExperienceSystem experienceSystem = new ExperienceSystem();

        /// <summary>
        /// The destination where this Actor should be. Should not be modified until after OnTurnEnd (ie, when energy stat has been refilled).
        /// </summary>
        private Vector2 Destination
        {
            // Logical position on the map. Update moves the transform toward it frame by frame and
            // GetPosition reports it, so callers see the target tile even while the sprite is
            // still sliding.
            get; set;
        }

        /// <summary>
        /// Binds the AI, inventory and experience system to this actor. It also sets the
        /// destination to the starting position so Update has nothing to move.
        /// </summary>
        private void Awake()
        {
            // Get the AI
            ai = GetComponent<AI>();

            // Setup the inventory class with this actor's Game Object
            inventory.SetOwner(this);

            // Setup the experience system
            experienceSystem.Init();

            // Set destination to self
            Destination = transform.position;
            // The inspector list holds action prefabs. Each entry is replaced by a new instance
            // loaded by name from the Actions folder, parented to this actor and given it as
            // owner, so every actor works with its own action objects.
            for (var i = 0; i < actions.Count; i++)
            {
                var actions3 =
                    Framework.InstantiatePrefab("Actions/", actions[i].name).GetComponent<Action>();
                var actions2 = actions3.GetComponent<Action>();
                actions2.transform.SetParent(transform);
                actions2.SetOwner(this);
                actions[i] = actions2;
            }

            // Only the first Animator found on this object or its children is kept.
            myAnimator = gameObject.GetComponentInChildren<Animator>();
            // Hiding waits 0.2 seconds rather than happening here; if isFighting has become true
            // by the time the delayed call runs, the bar stays visible.
            Invoke("HideLifeBar", 0.2f);
        }

        private void HideLifeBar()
        {
            // The bar is hidden only when the actor is not fighting and a bar exists. The player's
            // own bar is hidden only when Main.AutoBar is set; other actors' bars are always
            // hidden.
            if (!isFighting & (lifeBar != null))
            {
                if (!isTheMainActor || (isTheMainActor && Main.AutoBar))
                {
                    lifeBar.SetActive(false);
                }
            }
        }

        private void Update()
        {
            // Exact equality stops movement once the destination is reached; until then each frame
            // steps the transform toward it through Utilities.Interpolate.
            if (Destination.x == transform.position.x && Destination.y == transform.position.y)
            {
                return;
            }

            transform.position = Utilities.Interpolate(transform.position, Destination);
        }

        /// <summary>
        /// Set the destination to another position.
        /// </summary>
        /// <param name="destination"></param>
        public void SetDestination(Vector2 destination)
        {
            // Only the target changes; Update does the visible movement over the following frames.
            this.Destination = destination;
        }

        public void SetPosition(Vector2 position)
        {
            // Setting both the destination and the transform makes the actor jump at once with no
            // sliding, because Update finds no gap to close.
            Destination = position;
            transform.position = position;
        }

        public Vector2 GetPosition()
        {
            return Destination;
        }

        // Returns an instance of MapObject
        public MapObject GetMapObject()
        {
            // Looked up on first use and cached; while the lookup returns null, it is repeated on
            // the next call.
            if (mapObjectRef == null && gameObject != null)
            {
                mapObjectRef = gameObject.GetComponent<MapObject>();
            }

            return mapObjectRef;
        }

        /// <summary>
        /// Compares whether or not one actor is enemy or ally to another
        /// </summary>
        public bool CompareActorFaction(Actor actor)
        {
            // True when both actors share a faction, so two Unknown actors also count as the same
            // side.
            return faction == actor.faction;
        }

        /// <summary>
        /// Triggers the specified action to perform on this module
        /// </summary>
        /// <param name="actionToPerform"></param>
        /// <param name="actionInformation"></param>
        public void SetAction(Action actionToPerform, object actionInformation = null)
        {
            // Nothing runs until PerformAction; a later call replaces both the action and its
            // data.
            this.actionToPerform = actionToPerform;
            this.actionInformation = actionInformation;
        }

        public void PunchIt(Vector2 positionToAttack)
        {
            // The integer-truncated differences give the direction toward the target, and the
            // punch goes 0.4 units per tile of difference. Example: actor at x 5 and target at x 6
            // give dx -1 and punchX 0.4, so the child jabs toward the target.
            var dx = (int) transform.position.x - (int) positionToAttack.x;
            var dy = (int) transform.position.y - (int) positionToAttack.y;
            var punchX = -(dx * 0.4f);
            var punchY = -(dy * 0.4f);
            if (myPunch != null)
            {
                DOTween.Complete(myMove);
            }

            // The punch lasts 0.2 seconds with two vibrations; RedoPosition then snaps the child
            // back onto the root.
            myPunch = Child.transform.DOPunchPosition(new Vector3(punchX, punchY, 0f), 0.2f, 2).OnComplete(RedoPosition);
        }

        public void FallIn(Vector2 positionToAttack)
        {
            if (myMove != null)
            {
                DOTween.Complete(myMove);
            }

            if (myFall != null)
            {
                DOTween.Complete(myFall);
            }

            // The child slides to the truncated target tile in 0.2 seconds, and DoScale is
            // scheduled for the same moment, so the fade starts as the slide ends. The whole
            // sequence (slide, one-second fade and shrink, one-second wait, reset) takes about 2.2
            // seconds.
            Child.transform.DOMove(new Vector3((int) positionToAttack.x, (int) positionToAttack.y, 0f), 0.2f);
            Invoke("DoScale", 0.2f);
        }

        private void DoScale()
        {
            // Only the first sprite renderer of the map object fades to transparent, while the
            // child shrinks to a fifth of its size over the same second.
            var spriteRenderer = gameObject.GetComponent<MapObject>().spriteRendererRef[0];
            spriteRenderer.DOColor(Color.clear, 1f);
            Child.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1f).OnComplete(soonRedoScale);
        }

        public void MoveIt()
        {
            if (myMove != null)
            {
                DOTween.Complete(myMove);
            }

            // A downward bounce of 0.1 units over 0.1 seconds with twenty vibrations. The previous
            // bounce is completed first, so bounces do not overlap.
            myMove = Child.transform.DOPunchPosition(new Vector3(0f, -0.1f, 0f), 0.1f, 20).OnComplete(RedoPosition);
        }

        private void RedoPosition()
        {
            Child.transform.localPosition = new Vector3(0f, 0f, 0f);
        }

        private void soonRedoScale()
        {
            // Waits one more second after the shrink finishes before restoring the child.
            Invoke("RedoScale", 1f);
        }

        private void RedoScale()
        {
            // Puts the child back at its resting scale and position over the root.
            Child.transform.localScale = new Vector3(1f, 1f, 1f);
            Child.transform.localPosition = new Vector3(0f, 0f, 0f);
        }

        /// <summary>
        /// Sets and action to perform.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="actionInformation"></param>
        public void SetAction<T>(object actionInformation = null) where T : Action
        {
            // Takes the action from this actor's own list by exact type, so GetAction throws if
            // the actor lacks it.
            actionToPerform = GetAction<T>();
            this.actionInformation = actionInformation;
        }

        /// <summary>
        /// Computes an action to be performed.
        /// </summary>
        /// <returns></returns>
        public bool ComputeAction()
        {
            // Clear any already existing actions
            actionToPerform = null;
            // Both fields are cleared first so an action left from an earlier turn cannot pass for
            // a new choice. The AI's OnUpdate must pick one through SetAction, and the return
            // value tells whether it did.
            actionInformation = null;
            ai.OnUpdate();
            return actionToPerform != null;
        }

        /// <summary>
        /// Performs an action.
        /// </summary>
        public void PerformAction()
        {
            if (actionToPerform != null)
            {
                // With no action chosen, this does nothing.
                actionToPerform.Perform(actionInformation);
            }
        }

        /// <summary>
        /// Returns the energy cost this actor requires in order to perform the selected action.
        /// </summary>
        /// <returns></returns>
        public float GetActionCost()
        {
            // Needs a chosen action: call it only after ComputeAction returned true or SetAction
            // stored a non-null action.
            return actionToPerform.GetEnergyCost();
        }

        /// <summary>
        /// Retrive a specific action. Useful if some outside script needs to know the cost of an action.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetAction<T>() where T : Action
        {
            for (var i = 0; i < actions.Count; i++)
            {
                // Compares types exactly, so a subclass of T does not match, and the first match
                // in list order wins.
                if (actions[i].GetType() == typeof(T))
                {
                    return actions[i] as T;
                }
            }

            // A missing action is an error rather than a null result, and CanPerform passes this
            // exception on to its caller.
            throw new Exception("Could not find the given action: " + typeof(T) + " actor: " + name);
        }

        /// <summary>
        /// Check whether or not the action may be performed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool CanPerform<T>(object info = null) where T : Action
        {
            return GetAction<T>().CanPerform(info);
        }

        /// <summary>
        /// Fired at the end of the turn, this is where we may implement regeneration or damage over time etc. Every turn is guarenteed to get called once.
        /// </summary>
        public void OnTurnEnd()
        {
            // Each action gets its own end-of-turn hook first, before the lifespan check and the
            // script.
            for (var i = 0; i < actions.Count; i++)
            {
                actions[i].OnTurnEnd();
            }

            if (isTheMainActor)
            {
                // Refreshes the buff display for the player only.
                ELVAVEL_UI.instance.CheckBuffs();
            }

            if (LifeSpan != -1)
            {
                // Example: LifeSpan 2 becomes 1 at the first turn end and 0 at the second. At that
                // point the actor is removed from the map and destroyed, and the return skips the
                // script call on an object being destroyed.
                LifeSpan--;
                if (LifeSpan <= 0 && GetMapObject() != null)
                {
                    Framework.RemoveMapObject(GetMapObject(), null);
                    Destroy(gameObject);
                    return;
                }
            }

            // Scripted end-of-turn behaviour runs last, after the actions and the lifespan check.
            GetMapObject().scriptObject.CallScript("OnTurnEnd");
        }

        /// <summary>
        /// Returns all the statistics belonging to this character. Based off it's base stats + the bonuses it gets from items.
        /// </summary>
        /// <returns></returns>
        public Statistics GetTotalStatistics()
        {
            // Builds a new Statistics from the base stats plus the inventory totals. Every
            // adjustment below is made on this object, and it is what the caller receives.
            var statistics = new Statistics();
            statistics.Set(this.statistics);
            statistics.Add(inventory.GetTotalStatistics());
            // Hero skill points apply only to the player. Defence, accuracy, evasion and critical
            // skills add their points to both Current and Max, and each resistance adds twice its
            // points, so 3 points of poison resistance add 6.
            if (isTheMainActor)
            {
                statistics.defenseSkill.Set(statistics.defenseSkill.Current + Main.ActiveHeroStats.SkillDefImprove,
                    statistics.defenseSkill.Max + Main.ActiveHeroStats.SkillDefImprove);
                statistics.attackSkill.Set(statistics.attackSkill.Current + Main.ActiveHeroStats.SkillAccImprove,
                    statistics.attackSkill.Max + Main.ActiveHeroStats.SkillAccImprove);
                statistics.evasionChance.Set(statistics.evasionChance.Current + Main.ActiveHeroStats.SkillEsqImprove,
                    statistics.evasionChance.Max + Main.ActiveHeroStats.SkillEsqImprove);
                statistics.criticalChance.Set(statistics.criticalChance.Current + Main.ActiveHeroStats.SkillCritImprove,
                    statistics.criticalChance.Max + Main.ActiveHeroStats.SkillCritImprove);
                statistics.PoisonResistance.Set(
                    statistics.PoisonResistance.Current + Main.ActiveHeroStats.SkillPoisonResist * 2,
                    statistics.PoisonResistance.Max + Main.ActiveHeroStats.SkillPoisonResist * 2);
                statistics.MagicResistance.Set(
                    statistics.MagicResistance.Current + Main.ActiveHeroStats.SkillMagicResist * 2,
                    statistics.MagicResistance.Max + Main.ActiveHeroStats.SkillMagicResist * 2);
                statistics.FireResistance.Set(statistics.FireResistance.Current + Main.ActiveHeroStats.SkillFireResist * 2,
                    statistics.FireResistance.Max + Main.ActiveHeroStats.SkillFireResist * 2);
                statistics.CurseResistance.Set(
                    statistics.CurseResistance.Current + Main.ActiveHeroStats.SkillSickResist * 2,
                    statistics.CurseResistance.Max + Main.ActiveHeroStats.SkillSickResist * 2);

                // The weapon-skill bonus applies only while a main-hand item is equipped. Attack
                // rises by a tenth per skill level: attack 20 at level 3 gains 20*3/10 = 6, giving
                // 26. Buff and enchantment on the attack are set to zero before the scaled total
                // is written.
                switch (Main.myActiveWeaponMelee)
                {
                    case TELNODOR.Wielded.Melee1:


                        if (inventory.mainHand != null)
                        {
                            var flootattack = statistics.attack.Current;
                            float flootb = statistics.attack.Current * (int) Main.ActiveHeroStats.Melee1H / 10;
                            var fmaxattack = statistics.attack.Max;
                            float fmaxb = statistics.attack.Max * (int) Main.ActiveHeroStats.Melee1H / 10;
                            statistics.attack.SetBuff(0f);
                            statistics.attack.SetEnchantment(0f);
                            statistics.attack.Set(flootattack + flootb, fmaxattack + fmaxb);
                        }

                        break;
                    case TELNODOR.Wielded.Melee2:

                        if (inventory.mainHand != null)
                        {
                            var noob2flootattack = statistics.attack.Current;
                            float noob2flootb = statistics.attack.Current * (int) Main.ActiveHeroStats.Melee2H / 10;
                            var noob2fmaxattack = statistics.attack.Max;
                            float noob2fmaxb = statistics.attack.Max * (int) Main.ActiveHeroStats.Melee2H / 10;
                            statistics.attack.SetBuff(0f);
                            statistics.attack.SetEnchantment(0f);
                            statistics.attack.Set(noob2flootattack + noob2flootb, noob2fmaxattack + noob2fmaxb);
                        }

                        break;
                }


                // Hunger lowers attack by a percentage after the weapon bonus: attack 26 with a
                // penalty of 50 loses 13, leaving 13.
                if (Main.hungryPenalty > 0)
                {
                    var flootHungryAttack = statistics.attack.Current * Main.hungryPenalty / 100;
                    var fmaxHungryAttack = statistics.attack.Max * Main.hungryPenalty / 100;
                    statistics.attack.Set(statistics.attack.Current - flootHungryAttack,
                        statistics.attack.Max - fmaxHungryAttack);
                }
            }

            // The curse applies to any actor, not only the player, and comes last. It is scaled by
            // the actor's own myCurse value: attack 20 with curse 25 loses 5, leaving 15.
            if (isCursed)
            {
                var flootCurse = statistics.attack.Current * statistics.myCurse.Current / 100;
                var fmaxCurse = statistics.attack.Max * statistics.myCurse.Current / 100;
                statistics.attack.Set(statistics.attack.Current - flootCurse, statistics.attack.Max - fmaxCurse);
            }

            return statistics;
        }

        /// <summary>
        /// Ranged counterpart of GetTotalStatistics. The inventory's ranged totals are added only
        /// for the main actor, so other actors get their base stats with only the curse reduction.
        /// </summary>
        public Statistics GetTotalStatisticsDist()
        {
            var statistics = new Statistics();
            statistics.Set(this.statistics);
            if (isTheMainActor)
            {
                statistics.Add(inventory.GetTotalStatisticsDist());
                statistics.defenseSkill.Set(statistics.defenseSkill.Current + Main.ActiveHeroStats.SkillDefImprove,
                    statistics.defenseSkill.Max + Main.ActiveHeroStats.SkillDefImprove);
                statistics.attackSkill.Set(statistics.attackSkill.Current + Main.ActiveHeroStats.SkillAccImprove,
                    statistics.attackSkill.Max + Main.ActiveHeroStats.SkillAccImprove);
                statistics.evasionChance.Set(statistics.evasionChance.Current + Main.ActiveHeroStats.SkillEsqImprove,
                    statistics.evasionChance.Max + Main.ActiveHeroStats.SkillEsqImprove);
                statistics.criticalChance.Set(statistics.criticalChance.Current + Main.ActiveHeroStats.SkillCritImprove,
                    statistics.criticalChance.Max + Main.ActiveHeroStats.SkillCritImprove);
                statistics.PoisonResistance.Set(
                    statistics.PoisonResistance.Current + Main.ActiveHeroStats.SkillPoisonResist * 2,
                    statistics.PoisonResistance.Max + Main.ActiveHeroStats.SkillPoisonResist * 2);
                statistics.MagicResistance.Set(
                    statistics.MagicResistance.Current + Main.ActiveHeroStats.SkillMagicResist * 2,
                    statistics.MagicResistance.Max + Main.ActiveHeroStats.SkillMagicResist * 2);
                statistics.FireResistance.Set(statistics.FireResistance.Current + Main.ActiveHeroStats.SkillFireResist * 2,
                    statistics.FireResistance.Max + Main.ActiveHeroStats.SkillFireResist * 2);
                statistics.CurseResistance.Set(
                    statistics.CurseResistance.Current + Main.ActiveHeroStats.SkillSickResist * 2,
                    statistics.CurseResistance.Max + Main.ActiveHeroStats.SkillSickResist * 2);

                // The ranged or thrown skill scales attack the same way as the melee skills, a
                // tenth per level. It applies only when the matching inventory slot holds an item.
                if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Ranged)
                {
                    if (inventory.ranged != null)
                    {
                        var flootattack = statistics.attack.Current;
                        float flootb = statistics.attack.Current * (int) Main.ActiveHeroStats.Ranged / 10;
                        var fmaxattack = statistics.attack.Max;
                        float fmaxb = statistics.attack.Max * (int) Main.ActiveHeroStats.Ranged / 10;
                        statistics.attack.SetBuff(0f);
                        statistics.attack.SetEnchantment(0f);
                        statistics.attack.Set(flootattack + flootb, fmaxattack + fmaxb);
                    }
                }
                else if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Thrown)
                {
                    if (inventory.thrown != null)
                    {
                        var flootattack = statistics.attack.Current;
                        float flootb = statistics.attack.Current * (int) Main.ActiveHeroStats.Thrown / 10;
                        var fmaxattack = statistics.attack.Max;
                        float fmaxb = statistics.attack.Max * (int) Main.ActiveHeroStats.Thrown / 10;
                        statistics.attack.SetBuff(0f);
                        statistics.attack.SetEnchantment(0f);
                        statistics.attack.Set(flootattack + flootb, fmaxattack + fmaxb);
                    }
                }

                // Same hunger and curse reductions as the melee version, applied in the same
                // order.
                if (Main.hungryPenalty > 0)
                {
                    var flootHungryAttack = statistics.attack.Current * Main.hungryPenalty / 100;
                    var fmaxHungryAttack = statistics.attack.Max * Main.hungryPenalty / 100;
                    statistics.attack.Set(statistics.attack.Current - flootHungryAttack,
                        statistics.attack.Max - fmaxHungryAttack);
                }
            }

            if (isCursed)
            {
                var flootCurse = statistics.attack.Current * statistics.myCurse.Current / 100;
                var fmaxCurse = statistics.attack.Max * statistics.myCurse.Current / 100;
                statistics.attack.Set(statistics.attack.Current - flootCurse, statistics.attack.Max - fmaxCurse);
            }

            return statistics;
        }

        /// <summary>
        /// Fired when this actor dies.
        /// </summary>
        /// <param name="deadActor"></param>
        /// <param name="killingActor"></param>
        public virtual void OnDeath(Actor deadActor, Actor killingActor)
        {
            // Achievement counters live in shared arrays on Main. A player death counts toward
            // index 9 and unlocks achievement 11 at 50; the checks on indexes 8 and 10 read
            // counters that this method does not raise.
            if (deadActor.isTheMainActor)
            {
                Main.achievNumi[9]++;
                if (Main.achievNumi[9] >= 50)
                {
                    Main.achievUnlock[11] = true;
                }

                if (Main.achievNumi[8] >= 1000)
                {
                    Main.achievUnlock[9] = true;
                }

                if (Main.achievNumi[10] >= 50)
                {
                    Main.achievUnlock[12] = true;
                }
            }
            else
            {
                // Each listed mob type has its own kill counter and an achievement at the same
                // index, unlocked at 100. Types not listed only count toward the overall total
                // below.
                switch (deadActor.MobType)
                {
                    case TELNODOR.typeMob.Feral:
                        Main.achievNumi[0]++;
                        if (Main.achievNumi[0] >= 100)
                        {
                            Main.achievUnlock[0] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Undead:
                        Main.achievNumi[1]++;
                        if (Main.achievNumi[1] >= 100)
                        {
                            Main.achievUnlock[1] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Vampiric:
                        Main.achievNumi[2]++;
                        if (Main.achievNumi[2] >= 100)
                        {
                            Main.achievUnlock[2] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Poisonous:
                        Main.achievNumi[3]++;
                        if (Main.achievNumi[3] >= 100)
                        {
                            Main.achievUnlock[3] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Magical:
                        Main.achievNumi[4]++;
                        if (Main.achievNumi[4] >= 100)
                        {
                            Main.achievUnlock[4] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Elemental:
                        Main.achievNumi[5]++;
                        if (Main.achievNumi[5] >= 100)
                        {
                            Main.achievUnlock[5] = true;
                        }

                        break;
                    case TELNODOR.typeMob.Dragon:
                        Main.achievNumi[6]++;
                        if (Main.achievNumi[6] >= 100)
                        {
                            Main.achievUnlock[6] = true;
                        }

                        break;
                }

                // Every non-player death counts here, unlocking achievement 7 at 1000.
                Main.achievNumi[7]++;
                if (Main.achievNumi[7] >= 1000)
                {
                    Main.achievUnlock[7] = true;
                }
            }

            // The script and inventory hooks run for every death, before the player-specific and
            // sound handling below.
            GetMapObject().scriptObject.CallScript("OnDeath", killingActor);

            inventory.OnDeath(deadActor, killingActor);
            if (isTheMainActor)
            {
                // A player death ends the game. The state switches to GameOver, the pending action
                // becomes idle, and the death animation and sounds play.
                Main.MyState = TELNODOR.GameState.GameOver;
                SetAction<Action_Idle>();
                GetMapObject().myAnimState = TELNODOR.AnimState.Die;
                GetMapObject().TestAnimState();
                AudioController.Play("PlayerDeath");
                AudioController.Play("SoundBones");
                Main.EndOfGame = true;
                // The if/else chain below assigns KillingMob in every branch, so it decides the
                // final value. A projectile is credited to its parent. An actor named
                // KillingEffect, or any named actor, is stored under the marker KillingEffect, and
                // a named actor's own name is kept in Main.KillingEffect.
                if (killingActor.MobType == TELNODOR.typeMob.Trap)
                {
                    Main.KillingMob = killingActor.Name;
                }

                if (killingActor.actorType == TELNODOR.ActorType.Projectile)
                {
                    Main.KillingMob = killingActor.actorParentName;
                }
                else if (killingActor.Name == "KillingEffect")
                {
                    Main.KillingMob = "KillingEffect";
                    Main.KillingMobNamed = true;
                }
                else if (killingActor.isNamed)
                {
                    Main.KillingMob = "KillingEffect";
                    Main.KillingEffect = killingActor.Name;
                    Main.KillingMobNamed = true;
                }
                else
                {
                    Main.KillingMob = killingActor.Name;
                }

                ELVAVEL_UI.instance.ShowEndPanel();
                // The death is recorded only when DeathType is 0, and havedied keeps the record
                // from being written twice.
                if (Main.ActiveHeroStats.DeathType == 0 && !havedied)
                {
                    havedied = true;
                    CalcDeadStat();
                }
            }
            else if (actorType != TELNODOR.ActorType.Projectile)
            {
                // Other actors play their own death sound unless they are projectiles; a
                // projectile outside the GoodGuys faction logs a message instead.
                AudioController.Play(DieSound);
            }
            else if (faction != Faction.GoodGuys)
            {
                ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["curse"] + " Hero have killed " + deadActor.Name);
            }
        }

        public void CalcDeadStat()
        {
            // Takes a snapshot of the hero in a new record, which replaces Main.LastDeathStat.
            Main.LastDeathStat = new DeadStat();
            Main.LastDeathStat.Name = Main.ActiveHeroStats.Name;
            Main.LastDeathStat.Level = Main.ActiveHero.experienceSystem.level;
            Main.LastDeathStat.DeadClass = Main.ActiveHeroStats.HeroClass;
            Main.LastDeathStat.DungeonLevel = Main.EstimatedLevel;
            // An effect or a named killer is kept by its own name, as the end panel shows it.
            Main.LastDeathStat.MobName = Main.KillingMob == "KillingEffect" ? Main.KillingEffect : Main.KillingMob;
            Main.LastDeathStat.NumKill = Main.ActiveHeroStats.NumKill;
            Main.LastDeathStat.Score = Main.ActiveHeroStats.Score;
            Main.LastDeathStat.DeadSubClass = Main.ActiveHeroStats.HeroTitle;
            Main.LastDeathStat.MonsterDiff = Main.ActiveHeroStats.MonsterDiff;
            Main.LastDeathStat.DeathType = Main.ActiveHeroStats.DeathType;
            Main.LastDeathStat.HeroDivinity = Main.ActiveHeroStats.HeroDivinity;
            Main.LastDeathStat.HeroFirstRune = Main.ActiveHeroStats.HeroFirstRune;
            Main.LastDeathStat.HeroExtraItem = Main.ActiveHeroStats.HeroExtraItem;
            Main.LastDeathStat.HeroAffinity = Main.ActiveHeroStats.HeroAffinity;
            Main.LastDeathStat.UseHunger = Main.ActiveHeroStats.UseHunger;
            Main.LastDeathStat.isNamed = Main.KillingMobNamed;
            // The run's score is added to a lifetime counter at index 11, which unlocks
            // achievement 8 at 1000.
            Main.achievNumi[11] += (int) Main.LastDeathStat.Score;
            if (Main.achievNumi[11] >= 1000)
            {
                Main.achievUnlock[8] = true;
            }

            if (Main.achievNumi[8] >= 1000)
            {
                Main.achievUnlock[9] = true;
            }

            // SubClassLevel takes the level of the hero's specialty. With rune affinity,
            // RuneAffinity 1 to 4 selects the rune; otherwise the matching weapon or appraise
            // skill is used. Any other value leaves the field unset.
            if (Main.ActiveHeroStats.HeroAffinity == TELNODOR.Affinity.Runes)
            {
                switch (Main.ActiveHeroStats.RuneAffinity)
                {
                    case 1:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Rune1;
                        break;
                    case 2:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Rune2;
                        break;
                    case 3:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Rune3;
                        break;
                    case 4:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Rune4;
                        break;
                }
            }
            else
            {
                switch (Main.ActiveHeroStats.HeroAffinity)
                {
                    case TELNODOR.Affinity.OneHanded:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Melee1H;
                        break;
                    case TELNODOR.Affinity.TwoHanded:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Melee2H;
                        break;
                    case TELNODOR.Affinity.Ranged:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Ranged;
                        break;
                    case TELNODOR.Affinity.Thrown:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Thrown;
                        break;
                    case TELNODOR.Affinity.Appraise:
                        Main.LastDeathStat.SubClassLevel = Main.ActiveHeroStats.Appraise;
                        break;
                }
            }

            // The new record is added, the list is sorted best first and trimmed, and FallenHeroes
            // is rebuilt from scratch with one serialized string per record, in rank order.
            Main.ListDeathStats.Add(Main.LastDeathStat);
            SortDeathStats();
            Main.FallenHeroes.Clear();
            var array = new string[Main.ListDeathStats.Count];
            for (var i = 0; i < Main.ListDeathStats.Count; i++)
            {
                array[i] = Main.ListDeathStats[i].Serialize();
                Main.FallenHeroes.Add(array[i]);
            }

            // After sorting, index 0 holds the best score, which becomes scoreTotal. The list
            // cannot be empty here because a record was just added.
            Main.scoreTotal = (int) Main.ListDeathStats[0].Score;
            // Saves the updated lists; this comes last so the saved data includes the new record.
            SaveGame.PlayerPref();
        }

        private void SortDeathStats()
        {
            // Selection sort by descending score: each pass finds the highest remaining score,
            // moves that record to the new list and removes it from the old one, so n records take
            // n passes. Because of >=, ties go to the later entry: scores 10, 30, 30 take index 2
            // first.
            var list = new List<DeadStat>();
            var bestScore = 0;
            var bestIndex = 0;
            while (Main.ListDeathStats.Count > 0)
            {
                for (var i = 0; i < Main.ListDeathStats.Count; i++)
                {
                    // bestScore starts at 0, so an entry with a negative score never updates
                    // bestIndex. Index 0 is then taken by default for that pass.
                    if (!(Main.ListDeathStats[i].Score >= bestScore))
                    {
                        continue;
                    }

                    bestIndex = i;
                    bestScore = (int) Main.ListDeathStats[i].Score;
                }

                list.Add(Main.ListDeathStats[bestIndex]);
                Main.ListDeathStats.RemoveAt(bestIndex);
                bestScore = 0;
                bestIndex = 0;
            }

            // Only the entry at index 6 is dropped. CalcDeadStat adds one record before sorting,
            // so a table of six grows to seven and comes back to six here.
            Main.ListDeathStats = list;
            if (Main.ListDeathStats.Count > 6)
            {
                Main.ListDeathStats.RemoveAt(6);
            }
        }

        /// <summary>
        /// Fired when we kill an actor.
        /// </summary>
        /// <param name="killingActor"></param>
        /// <param name="deadActor"></param>
        public virtual void OnKill(Actor killingActor, Actor deadActor)
        {
            if (killingActor.isTheMainActor)
            {
                // The player's score grows by the victim's experience yield times HighScoreMod
                // percent: a yield of 40 with a mod of 150 adds 60.
                Main.ActiveHeroStats.Score += deadActor.GetTotalStatistics().experienceYield.Current *
                                              Main.ActiveHeroStats.HighScoreMod / 100;
                Main.ActiveHeroStats.NumKill++;
                // Any action still pending on the dead actor is performed at this point.
                deadActor.PerformAction();
            }

            GetMapObject().scriptObject.CallScript("OnKill", deadActor);

            inventory.OnKill(killingActor, deadActor);
            // Puts this actor back into a calm state variant: poison takes precedence, then curse
            // or fire, otherwise Normal.
            if (isPoisoned)
            {
                Mystate = TELNODOR.StateEffect.NormalPoisoned;
            }
            else if (isCursed || isOnFire)
            {
                Mystate = TELNODOR.StateEffect.NormalCursed;
            }
            else
            {
                Mystate = TELNODOR.StateEffect.Normal;
            }

            if (isTheMainActor)
            {
                // Refreshes the player's face display to match the new state.
                ELVAVEL_UI.instance.ChangeFace();
            }
        }


        /// <summary>
        /// Fired when we or anyone around us levels up.
        /// </summary>
        /// <param name="actor"></param>
        public virtual void OnLevelUp(Actor actor)
        {
            // As with the other event hooks, the map object's script hears of the event first and
            // the inventory second.
            GetMapObject().scriptObject.CallScript("OnLevelUp");
            inventory.OnLevelUp(actor);
        }

        /// <summary>
        /// Fired when we critcal an opponent
        /// </summary>
        /// <param name="attackingActor"></param>
        /// <param name="defendingActor"></param>
        public virtual void OnCritical(Actor attackingActor, Actor defendingActor)
        {
            GetMapObject().scriptObject.CallScript("OnCritical", defendingActor);
            inventory.OnCritical(attackingActor, defendingActor);
        }

        /// <summary>
        ///  Fired when an opponent tries to attack us and we manage to evade.
        /// </summary>
        /// <param name="evadingActor"></param>
        /// <param name="evadedActor"></param>
        public virtual void OnEvade(Actor evadingActor, Actor evadedActor)
        {
            GetMapObject().scriptObject.CallScript("OnEvade", evadedActor);
            inventory.OnEvade(evadingActor, evadedActor);
        }

        /// <summary>
        /// Fired when we attempt to attack an opponent but are unable to due to miss.
        /// </summary>
        /// <param name="missingActor"></param>
        /// <param name="missedActor"></param>
        public virtual void OnMiss(Actor missingActor, Actor missedActor)
        {
            GetMapObject().scriptObject.CallScript("OnMiss", missedActor);
            inventory.OnMiss(missingActor, missedActor);
        }

        /// <summary>
        /// Fired when we give damage to an opponent
        /// </summary>
        /// <param name="actorThatGaveDamage"></param>
        /// <param name="actorThatTookDamage"></param>
        /// <param name="damageAmount"></param>
        public virtual void OnDamageGiven(Actor actorThatGaveDamage, Actor actorThatTookDamage, float damageAmount)
        {
            GetMapObject().scriptObject.CallScript("OnDamageGiven", actorThatTookDamage, damageAmount);
            inventory.OnDamageGiven(actorThatGaveDamage, actorThatTookDamage, damageAmount);
        }

        /// <summary>
        /// Fired when we have taken damage from an opponent
        /// </summary>
        /// <param name="actorThatTookDamage"></param>
        /// <param name="actorThatGaveDamage"></param>
        /// <param name="damageAmount"></param>
        public virtual void OnDamageTaken(Actor actorThatTookDamage, Actor actorThatGaveDamage, float damageAmount)
        {
            // Besides the script and the inventory, the AI is given the attacker through
            // OnAttacked.
            GetMapObject().scriptObject.CallScript("OnDamageTaken", actorThatGaveDamage, damageAmount);
            ai.OnAttacked(actorThatGaveDamage);
            inventory.OnDamageTaken(actorThatTookDamage, actorThatGaveDamage, damageAmount);
        }

        /// <summary>
        /// Fired when some opponent hits us with magic.
        /// </summary>
        /// <param name="actorThatGaveDamage"></param>
        /// <param name="damageAmount"></param>
        public virtual void OnMagicBlast(Actor actorThatGaveDamage, float damageAmount)
        {
        }

        public virtual void OnDrainLife(Actor actorThatGaveDamage, float damageAmount)
        {
            // Only drains done by the player produce a message, with the amount truncated to a
            // whole number.
            if (actorThatGaveDamage.isTheMainActor)
            {
                ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["life"] + "<color=yellow> Drained " +
                                                    (int) damageAmount + " HP<color=white>");
            }
        }

        /// <summary>
        /// Fired at the end of the turn when we are about to gain experience over time.
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="experienceToGain"></param>
        public virtual void OnExperienceToGain(Actor actor, ref float experienceToGain)
        {
            // The script receives the amount before the inventory can change it through the ref
            // parameter, so the script never sees the adjusted value.
            GetMapObject().scriptObject.CallScript("OnExperienceToGain", experienceToGain);
            inventory.OnExperienceToGain(actor, ref experienceToGain);
        }

        /// <summary>
        /// Fired after we gain experience after a turn.
        /// </summary>
        /// <param name="actor"></param>
        /// <param name="experienceGained"></param>
        public virtual void OnExperienceGained(Actor actor, float experienceGained)
        {
            GetMapObject().scriptObject.CallScript("OnExperienceGained", experienceGained);
            inventory.OnExperienceGained(actor, experienceGained);
        }

        public string Serialize(Framework.LoadStyle loadStyle)
        {
            // Fields are joined with " | " and must stay in the order Deserialize reads: the map
            // object's fields first, faction at index 2, then statistics, AI, inventory and
            // experience at 3 to 6, and the single-value fields from 7 to 21.
            var text = GetMapObject().Serialize(loadStyle);
            // Faction is stored as a word; a value outside the three listed cases leaves the field
            // empty.
            var factionName = string.Empty;
            switch (faction)
            {
                case Faction.Unknown:
                    factionName = "Unknown";
                    break;
                case Faction.GoodGuys:
                    factionName = "GoodGuy";
                    break;
                case Faction.BadGuys:
                    factionName = "BadGuy";
                    break;
            }

            text = text + factionName + " | ";
            text += statistics.Serialize(loadStyle);
            text += ai.Serialize(loadStyle);
            text += inventory.Serialize(loadStyle);
            text += experienceSystem.Serialize(loadStyle);
            text = text + (int) MobType + " | ";
            text = text + (int) Mystate + " | ";
            // ToHIT is rounded for saving and read back as a whole number, so 7.6 comes back as 8.
            text = text + Mathf.RoundToInt(ToHIT) + " | ";
            text = text + Rank + " | ";
            // Booleans are written as their default text, True or False, which Deserialize
            // compares exactly.
            text = text + isCursed + " | ";
            text = text + isPoisoned + " | ";
            text = text + isWeak + " | ";
            text = text + isFighting + " | ";
            text = text + isOnFire + " | ";
            text = text + isBleeding + " | ";
            text = text + LifeSpan + " | ";
            text = text + (int) AttackElement + " | ";
            text = text + actorParentName + " | ";
            text = text + isActive + " | ";
            text = text + immuneProjectiles + " | ";

            return text;
        }

        public void Deserialize(Framework.LoadStyle loadStyle, string fileLine, Map mapBeingLoaded)
        {
            // The map object reads its own fields from the same line before the actor parses the
            // rest.
            GetMapObject().Deserialize(loadStyle, fileLine);
            var array = fileLine.Split('|');
            for (var i = 0; i < array.Length; i++)
            {
                // Trimming is needed because Serialize puts a space on each side of every
                // separator.
                array[i] = array[i].Trim();
            }

            // An unrecognised faction word leaves the faction as it was.
            if (array[2] == "Unknown")
            {
                faction = Faction.Unknown;
            }
            else if (array[2] == "GoodGuy")
            {
                faction = Faction.GoodGuys;
            }
            else if (array[2] == "BadGuy")
            {
                faction = Faction.BadGuys;
            }

            // Statistics, inventory and experience are restored only from the persistent save
            // path; other load styles keep the values the actor already has. The AI is restored in
            // every case.
            if (loadStyle == Framework.LoadStyle.PersistentPath)
            {
                statistics.Deserialize(loadStyle, array[3]);
            }

            ai.Deserialize(loadStyle, array[4]);
            if (loadStyle == Framework.LoadStyle.PersistentPath)
            {
                inventory.Deserialize(loadStyle, array[5], mapBeingLoaded);
                experienceSystem.Deserialize(loadStyle, array[6], mapBeingLoaded);
            }

            // The later fields are read only when the line has enough fields; otherwise the actor
            // keeps its inspector values. Enum fields are rebuilt by casting the stored integer.
            if (array.Length > 8)
            {
                MobType = (TELNODOR.typeMob) Main.IntParseFast(array[7]);
                Mystate = (TELNODOR.StateEffect) Main.IntParseFast(array[8]);
                ToHIT = Main.IntParseFast(array[9]);
                Rank = Main.IntParseFast(array[10]);
                isCursed = array[11] == "True";
                isPoisoned = array[12] == "True";
                isWeak = array[13] == "True";
                isFighting = array[14] == "True";
                isOnFire = array[15] == "True";
                isBleeding = array[16] == "True";
                LifeSpan = int.Parse(array[17]);
                AttackElement = (TELNODOR.attackElement) Main.IntParseFast(array[18]);
                actorParentName = array[19];
                isActive = array[20] == "True";
                immuneProjectiles = array[21] == "True";
            }

            // Only an actor restored in the middle of a fight shows its life bar, scaled to its
            // health fraction: 15 of 20 health gives a width of 0.75. Non-player actors also
            // switch to the attack animation.
            if (!isFighting)
            {
                return;
            }

            if (lifeBar != null)
            {
                lifeBar.SetActive(true);
                lifeBar.transform.localScale = new Vector3(
                    GetTotalStatistics().health.Current / GetTotalStatistics().health.Max, 1f, 1f);
            }

            if (isTheMainActor)
            {
                return;
            }

            GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
            GetMapObject().TestAnimState();
        }

        // The various factions, can customise this list if required.
        public enum Faction
        {
            /// <summary>
            /// Serialize writes these as the words Unknown, GoodGuy and BadGuy rather than as
            /// numbers, and Deserialize maps those words back.
            /// </summary>
            Unknown = 0,
            BadGuys = 1,
            GoodGuys = 2
        }
    }
}
