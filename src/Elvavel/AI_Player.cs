/*
 * Reads the player's buttons, mouse and mini-map clicks every frame and turns them into actions
 * for the inherited owner actor: grid steps, melee hits, pick-ups, teleports, spells, shots,
 * throws, sleeping, running and UI panels. OnUpdate samples every input, handles cursor travel and
 * zoom, then takes at most one branch of a long else-if chain, all gated by canMoveAgain. WaitaBit
 * clears canMoveAgain for a short lockout, and the spell branch clears it until FinishSpell runs
 * when the projectile tween ends. Keyboard steps and cursor travel share the same outcome order
 * (walk, attack, interact through GoCheckSpecial, fall into a chasm, or punch), and walking calls
 * GoCheckWater for tile sounds and effects. Game-wide state is read and written through the static
 * Main class throughout.
 */
using UnityEngine;
using System.Collections;
using Elvavel;
using DG.Tweening;

namespace Elvavel
{
/// <summary>
/// Listed under Scripts/Elvavel/AI in the editor's Add Component menu; every action chosen here is
/// set on the owner inherited from AI.
/// </summary>
[AddComponentMenu ("Scripts/Elvavel/AI/AI_Player")]
public class AI_Player : AI 
{
	/// <summary>
	/// Reference to effect attached to the spell casted that moves to it's position.
	/// </summary>
	ProjectileEffect myEffect;

	/// <summary>
	/// The position for the ranged spell.
	/// </summary>
	Vector2 positionSpell;



	private static Vector2 CURSOR_DESTIONATION_INVALID = new Vector2(-1.0f, -1.0f);

	/// <summary>
	/// One-shot flags refreshed each frame from GetButtonDown, so each is true only on the frame
	/// its button went down.
	/// </summary>
	bool isRanged;
	bool isTake;
	bool isInventory;
	bool isInventoryP1;
	bool isInventoryP2;
	bool isInventoryP3;
	bool isInventoryP4;
	bool isMenu;
	bool isAction;

	/// <summary>
	/// Held-direction flags from GetButton: they stay true while the key is down, so a step repeats
	/// as soon as each lockout ends.
	/// </summary>
	bool isMoveUp;
	bool isMoveDown;
	bool isMoveLeft;
	bool isMoveRight;

	/// <summary>
	/// Diagonals have their own input axes and are tested after the four straight moves, so
	/// pressing MoveUp and MoveUpRight together steps straight up.
	/// </summary>
	bool isMoveUpRight;
	bool isMoveUpLeft;
	bool isMoveDownRight;
	bool isMoveDownLeft;

	/// <summary>
	/// Panel, zoom, run and misc flags, all sampled with GetButtonDown and acted on only in the
	/// branch that reaches them first.
	/// </summary>
	bool isRunes;
	bool isConso;
	bool isStat;
	bool isSleep;
	bool isZoomIn;
	bool isZoomOut;
	bool isRun;
	bool isSwitch;
	bool isSkills;
	bool isMap;
	bool isRepeat;
	bool isBestiary;
	bool isWaitingBlack;

	/// <summary>
	/// Target tile of click-to-move travel; stays set across frames until arrival, a blocked tile
	/// or a cancel writes the sentinel back.
	/// </summary>
	private Vector2 cursorDestination = CURSOR_DESTIONATION_INVALID;
	/// <summary>
	/// Projectile travel time in seconds per tile: a target 8 tiles away gives 8 × 0.05 = 0.4 s of
	/// tween.
	/// </summary>
	float baseSpeed = 0.05f;
	/// <summary>
	/// Public so other code can read the modes; StartSleep/EndSleep and StartRun/EndRun flip them
	/// together with their UI buffs and icons.
	/// </summary>
	public bool isSleeping;
	public bool isRunning;
	

		// Sounds
		bool isMusic;
		
		// Shortcuts
		bool isShort1;
		bool isShort2;
		bool isShort3;
		bool isShort4;
		bool isShort5;
		
		// Used for checking we don't overspam the functions
		bool canMoveAgain = true;
		
		// Test to see when last step was a right foot: alternate step sound
		bool stepright = true;
		
		// Check if rooted by floor/trap/attack
		bool isrooted;
		
		/// <summary>
		/// Last path tile handled by MoveToCursor; GoCheckWater runs only when the next tile
		/// differs from it, so tile sounds and effects fire once per tile instead of every frame.
		/// </summary>
		Vector2 lastcheck = Vector2.zero;
		/// <summary>
		/// Length of the lockout most actions start through WaitaBit; 0.1 s caps held-key walking
		/// at about ten steps per second, while melee uses 0.6 s.
		/// </summary>
		float waitDuration = 0.1f;
		
		// Position for shooting for fast shooting
		Vector2 positionToAttack;

		// IDLE TICK, to put back the Player character in an Idle State after a few second
		float idleDuration = 0.4f;	
		/// <summary>
		/// Seconds since the last idle reset; actions zero it so the Idle animation only returns
		/// after idleDuration of inactivity.
		/// </summary>
		float _timer;
		
		/// <summary>
		/// Order matters: the idle tick runs first, inputs are sampled next, then only while
		/// canMoveAgain is true come cursor travel, zoom and one branch of the action chain. Branch
		/// order sets priority: nap, shortcuts, weapon switch, run, ranged, the eight moves,
		/// panels, take, menus, and finally the passive sleep check.
		/// </summary>
		public override void OnUpdate()
		{
			// Idle tick
			_timer += Time.deltaTime;
			// At 60 fps deltaTime is about 0.0167, so roughly 24 frames without a reset reach 0.4
			// s; the hero is then put back to Idle unless sleeping, and the timer restarts.
			if (_timer >= idleDuration && !isSleeping)
			{
				// Skipped during cursor travel so the Walk animation is not cut between path
				// steps; MoveToCursor raises isTraveling while walking.
				if (Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Idle && !Main.isTraveling)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Idle;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
				_timer = 0;
			}
			
			// Every frame, all buttons
			isAction = Input.GetButtonDown("Action");
			isRanged = Input.GetButtonDown("Ranged");
			isTake = Input.GetButtonDown("Take");
			isInventory = Input.GetButtonDown("Inventory");
			isMap = Input.GetButtonDown("Map");
			isInventoryP1 = Input.GetButtonDown("InventoryP1");
			isInventoryP2 = Input.GetButtonDown("InventoryP2");
			isInventoryP3 = Input.GetButtonDown("InventoryP3");
			isInventoryP4 = Input.GetButtonDown("InventoryP4");
			isMenu = Input.GetButtonDown("Menu");
			// Movement uses GetButton (held) instead of GetButtonDown, so walking continues while
			// the key stays down.
			isMoveUp = Input.GetButton("MoveUp");
			isMoveDown = Input.GetButton("MoveDown");
			isMoveLeft = Input.GetButton("MoveLeft");
			isMoveRight = Input.GetButton("MoveRight");
			isMoveUpRight = Input.GetButton("MoveUpRight");
			isMoveUpLeft = Input.GetButton("MoveUpLeft");
			isMoveDownRight = Input.GetButton("MoveDownRight");
			isMoveDownLeft = Input.GetButton("MoveDownLeft");
			
			isRunes = Input.GetButtonDown("Runes");
			isConso = Input.GetButtonDown("Consumables");
			isStat = Input.GetButtonDown("Statistics");
			isSleep = Input.GetButtonDown("Nap");
			
			isZoomIn = Input.GetButtonDown("ZoomIn");
			isZoomOut = Input.GetButtonDown("ZoomOut");
			
			isRun = Input.GetButtonDown("Run");
			isSwitch = Input.GetButtonDown("SwitchRanged");
			isSkills = Input.GetButtonDown("Skills");
			isBestiary = Input.GetButtonDown("Bestiary");
			isMusic = Input.GetButtonDown("NextMusic");
			isRepeat = Input.GetButtonDown("RepeatSpell");
			
			isShort1 = Input.GetButtonDown("Shortcut1");
			isShort2 = Input.GetButtonDown("Shortcut2");
			isShort3 = Input.GetButtonDown("Shortcut3");
			isShort4 = Input.GetButtonDown("Shortcut4");
			isShort5 = Input.GetButtonDown("Shortcut5");

			// Everything below is skipped during a WaitaBit lockout and while a spell projectile
			// is in flight.
			if (canMoveAgain)
			{
				// CURSOR HANDLE
				if (Main.MapOn && Main.miniMapClicked)
				{
					// Cleared so one mini-map click sets the destination once; the mini-map click
					// wins over a game-view click on the same frame.
					Main.miniMapClicked = false;
					cursorDestination = new Vector2(Main.mapclickedX, Main.mapclickedY);
				}
				else if (isAction && Utilities.MouseInGameView() && isAction && Main.MyState == TELNODOR.GameState.Crawler)
				{
					Vector2 dest = new Vector2();
					// The destination is replaced only when MousePosition returns true; otherwise
					// any previous destination is kept.
					if (Utilities.MousePosition(ref dest))
	                {
	                    cursorDestination = dest;
	                }
				}

				// Travel advances by one path check per frame while a destination is pending in
				// Crawler state, resetting the idle timer each time.
				if (cursorDestination != CURSOR_DESTIONATION_INVALID && Main.MyState == TELNODOR.GameState.Crawler)
				{
					_timer = 0;
					MoveToCursor();
				}

				// MISC ACTIONS HANDLE
				if ((isZoomIn || (Input.GetAxisRaw("Mouse ScrollWheel") > 0)) && Main.MyState == TELNODOR.GameState.Crawler)
				{
					// A positive scroll-wheel value zooms in and a negative one zooms out,
					// alongside the keys; the lockout stops a spinning wheel from zooming every
					// frame.
					ELVAVEL_UI.instance.ZoomIn();
					StartCoroutine(WaitaBit(waitDuration));
				}
				else
				if ((isZoomOut || (Input.GetAxisRaw("Mouse ScrollWheel") < 0)) && Main.MyState == TELNODOR.GameState.Crawler)
				{
					ELVAVEL_UI.instance.ZoomOut();
					StartCoroutine(WaitaBit(waitDuration));
				}
				
				// Start of the action chain, where only the first true branch runs per frame. Nap
				// wakes a sleeping hero or calls StartSleep, which checks CantSleep first.
				if (isSleep && Main.MyState == TELNODOR.GameState.Crawler )
				{
					if (isSleeping)
						EndSleep();
					else
						StartSleep();
				}
				else
					if (isShort1 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
					{
						// Shortcut slots 1 to 5 work in every state except Menu and Reading; the
						// lockout starts before the shortcut is applied.
						StartCoroutine(WaitaBit(waitDuration));
						UIInventory.instance.ApplyShortcut(1);
					}
				else
					if (isShort2 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
					{
						StartCoroutine(WaitaBit(waitDuration));
						UIInventory.instance.ApplyShortcut(2);
					}
				else
					if (isShort3 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
					{
						StartCoroutine(WaitaBit(waitDuration));
						UIInventory.instance.ApplyShortcut(3);
					}
				else
					if (isShort4 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
					{
						StartCoroutine(WaitaBit(waitDuration));
						UIInventory.instance.ApplyShortcut(4);
					}
				else
					if (isShort5 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
					{
						StartCoroutine(WaitaBit(waitDuration));
						UIInventory.instance.ApplyShortcut(5);
					}
				else	
					if (isSwitch && Main.MyState == TELNODOR.GameState.Crawler)
					{
						// Flips the wielded ranged mode: currently Ranged selects thrown, anything
						// else selects ranged.
						if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Ranged)
							ELVAVEL_UI.instance.SelectThrowndWield();
						else
							ELVAVEL_UI.instance.SelectRangedWield();
					}
				else	
					if (isRun && Main.MyState == TELNODOR.GameState.Crawler)
					{
						// StartRun itself toggles: it ends a run already in progress, otherwise
						// checks CantRun before starting one.
						if (isSleeping)
							EndRun();
						else
							StartRun();
					}
				else	
					if (isRanged && Main.MyState == TELNODOR.GameState.Crawler)
					{
						// Ranged input takes its target tile from the mouse; acting wakes a
						// sleeping hero first.
						Vector2 dest = new Vector2();
						_timer = 0;
						if (isSleeping)
							EndSleep();
						
						if (Utilities.MousePosition(ref dest))
						{
							// dest coordinates are truncated to ints to index the map grid; the
							// same truncation is used for every tile lookup below.
							MapNode infront = Framework.map.GetNodeAt((int)dest.x, (int)dest.y);
							bool breakdoor = false;
							string door = string.Empty;
							
							// Check if there is a ClosedOpen and target it is clear on miscellaneous.
							if (infront.actors.Count == 0 && infront.items.Count == 0 && infront.miscellaneous != null)
							{
								// A door counts as breakable only on a tile with no actors or
								// items and within Euclidean distance 2.0: from (3,3), (5,3) at
								// 2.0 and (4,4) at 1.41 qualify, (5,4) at about 2.24 does not.
								// Opened and closed doors are treated alike.
								if (infront.miscellaneous.objectsubType == MapObject.ObjectSubType.OpenedDoor && Vector2.Distance(owner.GetPosition(), dest) <= 2.0f)
								{
									breakdoor = true;
									door = infront.miscellaneous.DestroyedName;
								}
								else
									if (infront.miscellaneous.objectsubType == MapObject.ObjectSubType.Door && Vector2.Distance(owner.GetPosition(), dest) <= 2.0f)
									{
										breakdoor = true;
										door = infront.miscellaneous.DestroyedName;
									}
							}
							
							// Targeting the hero's own tile acts like Take: pick up if possible,
							// else use a teleport, else idle; the return then ends this frame's
							// processing.
							if (dest == Main.ActiveHero.GetPosition())
							{	
								if (owner.CanPerform<Action_PickUpItem>())
								{
									owner.SetAction<Action_PickUpItem>();
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
								}
								else
									if (owner.CanPerform<Action_InteractWithTeleport>())
									{
										// The hero is deactivated before the teleport outcome is
										// chosen, and each outcome below turns the black screen
										// on.
										Main.ActiveHero.isActive = false;
										GeneralObject ter = Framework.map.GetNodeAt((int)owner.GetPosition().x,(int)owner.GetPosition().y).generalObj;
										// Teleport map IDs have special handling here. Map 7 ends
										// the demo build. Maps 26 and 99 either end the game or,
										// in infinite mode, start a new run one difficulty level
										// harder, capped at Nightmare, after deleting the slot's
										// saves. The map 7 check heads the chain below, so it
										// does not also fall into the final else.
										if(ter.teleport_loadMapID == 7 && Main.isDEMO){
											ELVAVEL_UI.instance.BlackScreenOn();
											StartCoroutine (BeforeTheEnd());
										}
										else if(ter.teleport_loadMapID == 26){
											ELVAVEL_UI.instance.BlackScreenOn();
											if(!Main.InfiniteGame){
												StartCoroutine (BeforeTheEnd());
											}else{
												// runNumber grows by one per loop; a hero already at
												// Nightmare matches neither test and keeps it. The
												// slot's saves are deleted before BackFromScreen
												// loads the next map.
												Main.runNumber += 1;
												if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Standard){
													Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
												}else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough){
													Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
												}
												Framework.DeleteSaveFiles(Main.SlotChoice);
												StartCoroutine (BackFromScreen());
											}
											
										}else if(ter.teleport_loadMapID == 99){
											ELVAVEL_UI.instance.BlackScreenOn();
											if(!Main.InfiniteGame){
												StartCoroutine (BeforeTheEnd());
											}else{
												Main.runNumber += 1;
												if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Standard){
													Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
												}else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough){
													Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
												}
												Framework.DeleteSaveFiles(Main.SlotChoice);
												StartCoroutine (BackFromScreen());
											}
										}else{
											// Any other teleport loads its destination through
											// BackFromScreen once the screen is black.
											ELVAVEL_UI.instance.BlackScreenOn();
											StartCoroutine (BackFromScreen());
										}
									}
									else
									{
										// Nothing to pick up and no teleport here, so the hero
										// simply idles.
										owner.SetAction<Action_Idle>();
									}
								return;
							}
							// Else we spell or shoot at the place required
							else
								if (Main.SpellPrecasted && Main.myActiveRune.myRange == TELNODOR.RuneRange.distance)
								{
									// A precast distance rune takes priority over breaking a door
									// or shooting. positionSpell is stored because CastSpell reads
									// it, including the delayed Multi_Shot calls.
									if(owner.CanPerform<Action_Spells>(dest))
									{
										positionSpell = dest;
										// Input stays locked from here until FinishSpell runs at
										// the end of the projectile tween.
										canMoveAgain = false;
										owner.SetAction<Action_Spells>(new Vector2(positionSpell.x,positionSpell.y));
										CastSpell();
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.AttackRanged)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.AttackRanged;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
										// Special case multishots, cast three time
										if(Main.myActiveRune.Name == TELNODOR.SpellNames.Multi_Shot){
											// Two more CastSpell calls at 0.2 s and 0.4 s aim at
											// the same positionSpell, giving three projectiles in
											// total.
											Invoke("CastSpell", 0.2f);
											Invoke("CastSpell", 0.4f);
										}
									}
									else
									{
										// When Action_Spells can't be performed at the target only
										// a sound plays, and input stays unlocked because
										// canMoveAgain was not touched.
										AudioController.Play("Bad");
									}
								}
							// If the Grab failed before (tiles are free of actor and item...) see if we attack the door 
							else
								if (breakdoor)
								{
									// The door is replaced at its tile by the map object named in
									// its DestroyedName.
									Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, door, (int)dest.x, (int)dest.y, Framework.map);
									AudioController.Play("CloseDoor");
								}
							// Else shoot with ranged weapon
							else
								if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Ranged)
								{
									
									TryShoot(dest);
									
									// Check for Elven Speed, die Fast Shooting for a bit
									if (Main.ActiveHeroStats.ElvenSpeed)
									{	
										// Elven Speed queues one extra shot 0.2 s later at the
										// same target through ReShoot, which passes through
										// TryShoot's ammo checks again.
										positionToAttack = dest;
										Invoke("ReShoot", 0.2f);	
									}
								}
							// Else shoot with thrown
							else
								if (Main.myActiveWeaponRanged == TELNODOR.Wielded.Thrown)
								{
									// Thrown weapons go through TryThrown, which checks stock and
									// CanPerform before ThrowWeapon launches the projectile.
									TryThrown(dest);
								}
						}
					}
				else		
				if (isMoveUp && Main.MyState == TELNODOR.GameState.Crawler)
				{
					// Step branch, same pattern in all eight directions: wake the hero, then try
					// walk, melee, special object, chasm and punch in that order. The overload and
					// bounds checks come first, so a blocked step does none of these.
					_timer = 0;
					if (isSleeping)
						EndSleep();
					
					// Grid offset: Vector2.up adds (0,1), so from (4,7) the target tile is (4,8).
					Vector2 dest = owner.GetPosition() + Vector2.up;
					if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
					{
						// MoveTo
						if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.up))
						{
							if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
							{
								Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
								Main.ActiveHero.GetMapObject().TestAnimState();
							}
							// With hunger enabled each step lowers Nutrition by Main.fatigueFactor
							// before the move is set.
							if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
							owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.up);
							owner.MoveIt();
							
							// GoCheckWater gets the current position and the step's target tile:
							// it plays the walk or water sound and applies effects of the tile
							// under the hero.
							StartCoroutine(WaitaBit(waitDuration));
							GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.up);
						}
						// Punch
						else
							if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.up))
							{
								// Melee keeps input locked for 0.6 s instead of the 0.1 s step
								// lockout.
								if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
								{
									Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
									Main.ActiveHero.GetMapObject().TestAnimState();
								}
								owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.up);
								StartCoroutine(WaitaBit(0.6f));
								
							}
						// CLashWith Special TElement
						else
							if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
							{
								// A miscellaneous object on the target tile goes to GoCheckSpecial
								// with isCursor false, so cursor travel is left alone there.
								GoCheckSpecial(dest, false);
							}
						// Fall in chasm
						else
							if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
							{
								// Falling records the chasm tile, takes the exit from the scene
								// object named Teleport_StairsDown, cancels cursor travel, and
								// TeleportFallIn moves the hero there 0.8 s later.
								Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
								Main.falling = true;
								Main.FallingTo = fall;
								owner.FallIn(fall);
								// Precondition: a scene object named Teleport_StairsDown must
								// exist, since its position becomes Main.MapExit.
								GameObject exit = GameObject.Find("Teleport_StairsDown");
								Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
								AudioController.Play("FallIn");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
								Invoke("TeleportFallIn", 0.8f);
							}
						// Punch world geometry
						else
						{
							// Nothing else applied, so the hero punches the tile one above its
							// transform position.
							positionToAttack = new Vector2(owner.transform.position.x, owner.transform.position.y+1);
							owner.PunchIt(positionToAttack);
							StartCoroutine(WaitaBit(waitDuration));
							AudioController.Play("HitWall");
						}
					}
					else
					{
						// Overload alone shows the weight warning, but both overload and
						// out-of-bounds play CantWalk, idle the hero and cancel cursor travel.
						if (Main.ActiveHeroStats.isOverloaded)
							ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
						
						AudioController.Play("CantWalk");
						owner.SetAction<Action_Idle>();
						cursorDestination = CURSOR_DESTIONATION_INVALID;
					}
				}
					else
						if (isMoveDown && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Down step: same order as the up step with Vector2.down (0,-1).
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.down;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.down))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.down);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.down);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.down))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.down);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										// The downward fall is the only step variant that also
										// resets the animation to Idle before the drop.
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Idle)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Idle;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									positionToAttack = new Vector2(owner.transform.position.x, owner.transform.position.y-1);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveLeft && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Left step with offset (-1,0); besides the offset it differs from up
							// and down only by flipping the sprite.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.left;
							// For horizontal and diagonal steps the sprite child is flipped inside
							// this check, before the outcome is chosen: x scale -1 faces left, 1
							// faces right, so an attack or punch also faces its target.
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate left
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (-1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.left))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.left);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.left);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.left))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.left);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									// Punch target is taken from the transform one tile to the
									// left, so from x 4.0 it is x 3.0 on the same row.
									positionToAttack = new Vector2(owner.transform.position.x-1, owner.transform.position.y);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveRight && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Right step with offset (1,0), mirroring the left step with x scale
							// 1.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.right;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate right
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.right))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.right);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.right);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.right))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.right);
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									positionToAttack = new Vector2(owner.transform.position.x+1, owner.transform.position.y);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveUpRight && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Up-right step; wakes the hero and resets the idle timer like every
							// step branch.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							// Diagonals add two unit vectors: right plus up is (1,1), so from
							// (4,7) the target is (5,8).
							Vector2 dest = owner.GetPosition() + Vector2.right + Vector2.up;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate right
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.right + Vector2.up))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.right + Vector2.up);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.right + Vector2.up);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.right + Vector2.up))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.right + Vector2.up);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									positionToAttack = new Vector2(owner.transform.position.x+1, owner.transform.position.y+1);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveUpLeft && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Up-left step with offset (-1,1), facing left.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.left + Vector2.up;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate left
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (-1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.left + Vector2.up))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.left + Vector2.up);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.left + Vector2.up);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.left + Vector2.up))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.left + Vector2.up);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									positionToAttack = new Vector2(owner.transform.position.x-1, owner.transform.position.y+1);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveDownLeft && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Down-left step with offset (-1,-1), facing left.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.left + Vector2.down;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate left
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (-1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.left + Vector2.down))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.left + Vector2.down);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.left + Vector2.down);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.left + Vector2.down))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.left + Vector2.down);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									positionToAttack = new Vector2(owner.transform.position.x-1, owner.transform.position.y-1);
									owner.PunchIt(positionToAttack);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMoveDownRight && Main.MyState == TELNODOR.GameState.Crawler)
						{
							// Down-right step with offset (1,-1), facing right.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							Vector2 dest = owner.GetPosition() + Vector2.right + Vector2.down;
							if (!Main.ActiveHeroStats.isOverloaded && !Framework.map.IsPositionOutOfBound((int)dest.x,(int)dest.y))
							{
								// Animate right
								Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3 (1, 1, 1);
								// MoveTo
								if (owner.CanPerform<Action_MoveTo>(owner.GetPosition() + Vector2.right + Vector2.down))
								{
									if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
									{
										Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
										Main.ActiveHero.GetMapObject().TestAnimState();
									}
									if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
									owner.SetAction<Action_MoveTo>(owner.GetPosition() + Vector2.right + Vector2.down);
									owner.MoveIt();
									GoCheckWater(owner.GetPosition(),owner.GetPosition() + Vector2.right + Vector2.down);
									
									StartCoroutine(WaitaBit(waitDuration));
								}
								// Punch
								else
									if (owner.CanPerform<Action_MeleeAttack>(owner.GetPosition() + Vector2.right + Vector2.down))
									{
										if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
										{
											Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
											Main.ActiveHero.GetMapObject().TestAnimState();
										}
										owner.SetAction<Action_MeleeAttack>(owner.GetPosition() + Vector2.right + Vector2.down);
										
										StartCoroutine(WaitaBit(0.6f));
									}
								// CLashWith Special TElement
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
									{
										GoCheckSpecial(dest, false);
									}
								// Fall in chasm
								else
									if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
									{
										Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
										Main.falling = true;
										Main.FallingTo = fall;
										owner.FallIn(fall);
										GameObject exit = GameObject.Find("Teleport_StairsDown");
										Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
										AudioController.Play("FallIn");
										owner.SetAction<Action_Idle>();
										cursorDestination = CURSOR_DESTIONATION_INVALID;
										Invoke("TeleportFallIn", 0.8f);
									}
								// Punch world geometry
								else
								{
									// This punch targets dest directly rather than an offset from
									// the transform.
									owner.PunchIt(dest);
									StartCoroutine(WaitaBit(waitDuration));
									AudioController.Play("HitWall");
								}
							}
							else
							{
								if (Main.ActiveHeroStats.isOverloaded)
									ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
								AudioController.Play("CantWalk");
								owner.SetAction<Action_Idle>();
								cursorDestination = CURSOR_DESTIONATION_INVALID;
							}
						}
					else
						if (isMap && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							// The map opens in every state except Menu and Reading and, unlike the
							// panels below, does not wake the hero.
							ELVAVEL_UI.instance.ShowMyMap();
						}
					else
						if (isInventory && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							// Panel toggles wake a sleeping hero and reset the idle timer but
							// start no lockout.
							ELVAVEL_UI.instance.ToggleEquip();
						}
					else
						if (isInventoryP1 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							// Inventory pages are addressed by number, 1 to 4, through ShowInv.
							ELVAVEL_UI.instance.ShowInv(1);
						}
					else
						if (isInventoryP2 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ShowInv(2);
						}
					else
						if (isInventoryP3 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ShowInv(3);
						}
					else
						if (isInventoryP4 && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ShowInv(4);
						}
					else
						
						if (isRunes && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ToggleRune();
						}
					else
						if (isSkills && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ToggleSkills();
						}
					else
						if (isMusic && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							// Plays the track named World plus the current dungeon zone, so zone 3
							// plays "World3".
							AudioController.PlayMusic("World" +Main.DungeonZone);
						}
					else
						if (isRepeat && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							// Repeat refuses while a spell is already precast; otherwise it
							// reloads the last recorded rune string into ActivatedRunes and
							// precasts it again, or complains when LastCast is empty.
							if (Main.SpellPrecasted)
							{
								AudioController.Play("NotGood");
								ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["magic"]+" <color=orange>An another is being casted.<color=white>");
							}else if (Main.LastCast != string.Empty)
							{
								ELVAVEL_UI.instance.ActivatedRunes = Main.LastCast;
								ELVAVEL_UI.instance.PrecastSpell();
							}
							else
							{
								AudioController.Play("NotGood");
								ELVAVEL_UI.instance.messageBox.AddEntry(Main.TSprite["magic"]+" <color=orange>No spell recorded. Draw a spell first.<color=white>");
							}
						}
					else
						if (isBestiary && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							ELVAVEL_UI.instance.ToggleBestiary();
						}
					else
						if (isConso && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ToggleConso();
						}		
					else
						if (isStat && Main.MyState != TELNODOR.GameState.Menu && Main.MyState != TELNODOR.GameState.Reading)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ToggleStat();
						}
					else
						
						if (isTake && Main.MyState == TELNODOR.GameState.Crawler && canMoveAgain)
						{
							// Take wakes the hero and ends any run, then makes the same pick-up,
							// teleport or idle choice as Ranged on the hero's own tile, with the
							// same map-ID handling.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							if (isRunning)
								EndRun();
							
							if (owner.CanPerform<Action_PickUpItem>())
							{
								owner.SetAction<Action_PickUpItem>();
								if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
								{
									Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
									Main.ActiveHero.GetMapObject().TestAnimState();
								}
							}
							else
								if (owner.CanPerform<Action_InteractWithTeleport>())
								{
									Main.ActiveHero.isActive = false;
									GeneralObject ter = Framework.map.GetNodeAt((int)owner.GetPosition().x,(int)owner.GetPosition().y).generalObj;
									if(ter.teleport_loadMapID == 7 && Main.isDEMO){
										ELVAVEL_UI.instance.BlackScreenOn();
										StartCoroutine (BeforeTheEnd());
									}
									else if(ter.teleport_loadMapID == 26){
										ELVAVEL_UI.instance.BlackScreenOn();
										if(!Main.InfiniteGame){
											StartCoroutine (BeforeTheEnd());
										}else{
											Main.runNumber += 1;
											if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Standard){
												Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
											}else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough){
												Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
											}
											Framework.DeleteSaveFiles(Main.SlotChoice);
											StartCoroutine (BackFromScreen());
										}
										
									}else if(ter.teleport_loadMapID == 99){
										ELVAVEL_UI.instance.BlackScreenOn();
										if(!Main.InfiniteGame){
											StartCoroutine (BeforeTheEnd());
										}else{
											Main.runNumber += 1;
											if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Standard){
												Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Tough;
											}else if(Main.ActiveHeroStats.MonsterDiff == TELNODOR.MonsterDiff.Tough){
												Main.ActiveHeroStats.MonsterDiff = TELNODOR.MonsterDiff.Nightmare;
											}
											Framework.DeleteSaveFiles(Main.SlotChoice);
											StartCoroutine (BackFromScreen());
										}
									}else{
										ELVAVEL_UI.instance.BlackScreenOn();
										StartCoroutine (BackFromScreen());
									}
								}
								else
								{
									owner.SetAction<Action_Idle>();
								}
							// Ending the frame here means no later branch can also react to this
							// Take press.
							return;
						}
					else
						
						if ((isTake || isMenu) && Main.MyState == TELNODOR.GameState.Reading && canMoveAgain)
						{
							// In Reading state either Take or Menu closes the open panels.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.BackMenuPanels();
						}
					else
						if (isMenu && Main.MyState == TELNODOR.GameState.Inventory)
						{
							// The Menu key's meaning depends on state: Inventory closes the
							// inventory, Crawler opens the menu, Menu goes back a level.
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.ToggleInventory();
						}
					else
						if (isMenu && Main.MyState == TELNODOR.GameState.Crawler)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.Menu();
						}
					else
						if (isMenu && Main.MyState == TELNODOR.GameState.Menu)
						{
							_timer = 0;
							if (isSleeping)
								EndSleep();
							
							ELVAVEL_UI.instance.BackMenu();
						}
					else
						if (isSleeping)
						{
							// With no other input while asleep, the hero idles and SleepTest ends
							// sleep as soon as CantSleep finds a reason, such as health and mana
							// both reaching max.
							_timer = 0;
							owner.SetAction<Action_Idle>();
							SleepTest();
						}
			}

		}

	/// <summary>
	/// Simulte an action if free, could be used by an external event,
	/// not tested but could be the method to perform trap triggering.
	/// </summary>
	public void grab()
	{
		// Sets a pick-up action only when CanPerform allows it; otherwise nothing happens.
		if (owner.CanPerform<Action_PickUpItem>()) 
		{
			owner.SetAction<Action_PickUpItem>();
		}
	}

	/// <summary>
	/// Moves to cursor, test for obstacle and especially if it is Actor or World
	/// </summary>
	void MoveToCursor()
	{
		// Runs once per frame during cursor travel. Overload cancels travel at once; otherwise the
		// sprite faces the destination, a fresh path is found from the current tile, and only its
		// next point is examined, so moving, attacking, interacting or punching happens one tile
		// at a time.
		if (!Main.ActiveHeroStats.isOverloaded)
		{
		    // Facing compares the destination x with this GameObject's transform x; an equal x
		    // counts as left.
		    if (cursorDestination.x > gameObject.transform.position.x)
		    {
		        Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3(1.0f, 1, 1);
		    }
		    else
		    {
		        Main.ActiveHero.Child.gameObject.transform.localScale = new Vector3(-1, 1, 1);
		    }
	
			// Path on World Tile
			Path path = PathFindSystem.FindPath(owner.GetPosition(), cursorDestination, false);
			// A path of distance 0 ends travel: the hero idles, the sentinel is restored and
			// isTraveling is cleared.
			if (path.GetDistance() == 0)
			{
				owner.SetAction<Action_Idle>();
				cursorDestination = CURSOR_DESTIONATION_INVALID;
				Main.isTraveling = false;
			}
			else
			{
				// next point in path is the next tile to test
				Vector2 dest = path.GetNextPoint();
				// IsNodeWalkable is called with all three flags false; a walkable next tile gets a
				// move, anything else falls through to the blocked cases.
				if (Framework.map.IsNodeWalkable((int)dest.x, (int)dest.y, false,false,false))
				{
					if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
					{
		            	Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
						Main.ActiveHero.GetMapObject().TestAnimState();
					}
					Main.isTraveling = true;
					owner.SetAction<Action_MoveTo>(dest);
					if(lastcheck != dest)
						GoCheckWater(owner.GetPosition(),dest);
					// The MoveTo action is set every frame, but MoveIt and the hunger cost are
					// only applied on a frame where Action was pressed.
					if (isAction)
					{
						if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
						owner.MoveIt();
					}
				}
				else
				{
					Main.isTraveling = false;
					
					// Walls that match conditions, or Monsters
					if (owner.CanPerform<Action_DestroyWall>(new Vector2((int)dest.x,(int)dest.y)) && isAction)
					{
						// A wall that Action_DestroyWall accepts is only destroyed when the
						// precast rune is the melee Destroy_Wall spell; otherwise clicking it does
						// nothing and the destination stays set.
						if (Main.SpellPrecasted && Main.myActiveRune.myRange == TELNODOR.RuneRange.melee && Main.myActiveRune.Name == TELNODOR.SpellNames.Destroy_Wall)
							owner.SetAction<Action_DestroyWall>(new Vector2((int)dest.x,(int)dest.y));
					}
					else
					if (owner.CanPerform<Action_MeleeAttack>(new Vector2((int)dest.x,(int)dest.y)) && isAction)
					{
						if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Attack)
						{
							Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Attack;
							Main.ActiveHero.GetMapObject().TestAnimState();
						}
						// With a melee rune precast the attack becomes Action_MeleeRune, except
						// for Destroy_Wall, which sets no action against an actor; without one a
						// plain melee attack is set.
						if (Main.SpellPrecasted && Main.myActiveRune.myRange == TELNODOR.RuneRange.melee)
						{
							// No need of Destroy_Wall for Monsters
							if (Main.myActiveRune.Name != TELNODOR.SpellNames.Destroy_Wall)
								owner.SetAction<Action_MeleeRune>(new Vector2((int)dest.x,(int)dest.y));
						}
						else
						{
							owner.SetAction<Action_MeleeAttack>(new Vector2((int)dest.x,(int)dest.y));
						}
						// Cursor reset after attack, as to walk to dest
						cursorDestination = CURSOR_DESTIONATION_INVALID;
					}
					// Special TElement
					else
						if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).miscellaneous != null)
						{
							// isCursor true makes GoCheckSpecial cancel travel in its Default
							// case; here travel is cancelled again right after for every object
							// type.
							GoCheckSpecial(dest, true);
							owner.SetAction<Action_Idle>();
							cursorDestination = CURSOR_DESTIONATION_INVALID;
						}
					// Chasm
					else
						if (Framework.map.GetNodeAt((int)dest.x, (int)dest.y).geometry.objectsubType == MapObject.ObjectSubType.Chasm)
						{
							Vector2 fall = new Vector2((int)dest.x, (int)dest.y);
							Main.falling = true;
							Main.FallingTo = fall;
							Debug.Log("FallTo"+fall);
							owner.FallIn(fall);
							GameObject exit = GameObject.Find("Teleport_StairsDown");
							Main.MapExit = new Vector2((int)exit.transform.position.x, (int)exit.transform.position.y);
							AudioController.Play("FallIn");
							owner.SetAction<Action_Idle>();
							cursorDestination = CURSOR_DESTIONATION_INVALID;
							Invoke("TeleportFallIn", 0.8f);
						}
					else
					{
						// Last resort: punch the blocked tile, idle and stop travel.
						Vector2 hit = new Vector2((int)dest.x, (int)dest.y);
						owner.PunchIt(hit);
						AudioController.Play("HitWall");
						owner.SetAction<Action_Idle>();
						cursorDestination = CURSOR_DESTIONATION_INVALID;
					}
					
				}
				lastcheck = dest;
			}
		}
		else
		{
			if (Main.ActiveHeroStats.isOverloaded)
				ELVAVEL_UI.instance.messageBox.AddEntry("<color=orange>You are carrying too much weight!<color=white>");
			
			AudioController.Play("CantWalk");
			owner.SetAction<Action_Idle>();
			cursorDestination = CURSOR_DESTIONATION_INVALID;
		}
	}

	/// <summary>
	/// Tries to the shoot the ranged weapon equipped.
	/// </summary>
	/// <param name="position">Position.</param>
	void TryShoot(Vector2 position)
	{
		MapNode infront = Framework.map.GetNodeAt((int)position.x,(int)position.y);
		// Without a ranged item nothing happens. Three cases follow in order: a scepter with
		// charges spends them via UseRanged; a launcher whose ammo item has uses spends ammo
		// unless InfiniteArrow is set; with no ammo item, InfiniteArrow alone allows a shot. Each
		// success sets the shoot action, launches ShootArrow and refreshes the UI.
		if(Main.ActiveHero.inventory.ranged != null)
		{
			// If ranged is scepter, it's integrated, no need for external ammo
			if (Main.ActiveHero.inventory.ranged.rangedType == Item.RangedType.Scepter && Main.ActiveHero.inventory.ranged.usageCount > 0) 
			{
				if (owner.CanPerform<Action_Shoot_Arrow> (position)) 
				{
					if(Main.ActiveHero.inventory.ranged.usageCount > 0 ){
						Item iterand = Main.ActiveHero.inventory.ranged;
						if (owner.CanPerform<Action_Shoot_Arrow> (position)) 
						{
							owner.inventory.UseRanged(iterand);
							owner.SetAction<Action_Shoot_Arrow> (new Vector2(position.x, position.y));
							ShootArrow (new Vector2(position.x, position.y));
							UIInventory.instance.CheckExpiredAmmo(iterand);
							ELVAVEL_UI.instance.UpdateUI ();
						}
						else
						{
							AudioController.Play("Bad");
						}
					
					}
					ELVAVEL_UI.instance.UpdateUI ();
				}
			}
			else if (Main.ActiveHero.inventory.ranged.myAmmoItem != null)
			{
				if(Main.ActiveHero.inventory.ranged.myAmmoItem.usageCount > 0){
					Item iterand = Main.ActiveHero.inventory.ranged;
					Item ammoCount = iterand.myAmmoItem;
					if (ammoCount != null && ammoCount.usageCount > 0 ) 
					{
						if (owner.CanPerform<Action_Shoot_Arrow> (position)) 
						{
							if (!Main.ActiveHeroStats.InfiniteArrow)
							{
								// Ammo with a SlotNum other than 0 is spent with Use, slot 0 with
								// UseThrown.
								if (ammoCount.SlotNum != 0){
									owner.inventory.Use (ammoCount);
								}else{
									owner.inventory.UseThrown (ammoCount);
								}
							}
							owner.SetAction<Action_Shoot_Arrow> (new Vector2(position.x, position.y));
							ShootArrow (new Vector2(position.x, position.y));
							// CheckExpiredAmmo is given the launcher item, not the ammo item.
							UIInventory.instance.CheckExpiredAmmo(iterand);
							ELVAVEL_UI.instance.UpdateUI ();
						}
						else
						{
							AudioController.Play("Bad");
						}
					}
				
				}
			}
			else if (Main.ActiveHeroStats.InfiniteArrow)
			{
				if (owner.CanPerform<Action_Shoot_Arrow> (position)) 
				{
					// This path consumes nothing and runs no expiry check.
					owner.SetAction<Action_Shoot_Arrow> (new Vector2(position.x, position.y));
					ShootArrow (new Vector2(position.x, position.y));
					ELVAVEL_UI.instance.UpdateUI ();
				}
				else
				{
					AudioController.Play("Bad");
				}
			}
		}
	}

	/// <summary>
	/// verifies if the expirable ammo is not out
	/// </summary>
	void CheckAmmo()
	{
		// Runs the same expiry check as TryShoot on the equipped ranged item.
		UIInventory.instance.CheckExpiredAmmo (Main.ActiveHero.inventory.ranged);
	}

	/// <summary>
	/// Leads to Thrush the equipped thrown item.
	/// </summary>
	/// <param name="position">Position.</param>
	void TryThrown(Vector2 position)
	{
		if (Main.ActiveHero.inventory.thrown != null )
		{
			Item ammoCount = Main.ActiveHero.inventory.thrown;
			// && binds tighter than ||, so the test is (thrown item has uses) or InfiniteArrow;
			// InfiniteArrow allows a throw at zero uses.
			if (ammoCount != null && ammoCount.usageCount > 0 || Main.ActiveHeroStats.InfiniteArrow) 
			{
				if (owner.CanPerform<Action_ThrowWeapon>(position)) 
				{
					// The owner carries the thrown item's sprite, name and distance statistics for
					// the throw action; attack is raised by its enchantment on both current and
					// max, so 5/8 with enchantment 2 becomes 7/10.
					owner.spriteRef = ammoCount.gameObject.GetComponent<SpriteRenderer>().sprite;
					owner.statRef = Main.ActiveHero.GetTotalStatisticsDist();
					owner.statRef.attack.Set(owner.statRef.attack.Current+owner.statRef.attack.Enchantment,owner.statRef.attack.Max+owner.statRef.attack.Enchantment);
					owner.nameRef = ammoCount.Name;
					owner.SetAction<Action_ThrowWeapon>(new Vector2(position.x, position.y));
					ThrowWeapon (new Vector2(position.x, position.y), Main.ActiveHero.inventory.thrown.Name);
					CheckAmmo ();
				}
				else
				{
					AudioController.Play("Bad");
				}
			}
		}
	}
	
	/// <summary>
	/// Go check the water effect, depending on the current tile and the target tile
	/// </summary>
	/// <param name="Current">Current.</param>
	/// <param name="toTest">To test.</param>
	void GoCheckWater(Vector2 Current,Vector2 toTest)
	{      
		// Two independent parts: the sound depends on the target tile, the effects on the current
		// tile. A FillWater target plays StopFire if the hero burns, else WalkWater; a target with
		// no object plays Walk; any other object plays nothing here.
		GeneralObject ted = Framework.map.GetNodeAt((int)toTest.x, (int)toTest.y).generalObj;
		if (ted != null)
		{
			if (ted.behaviour == GeneralObject.Behaviour.FillWater)
			{
				if (Main.ActiveHero.isOnFire)
			    {
			       	 AudioController.Play("StopFire");
			    }
			    else
			    {
			        AudioController.Play("WalkWater");
			    }
			}
		}
		else
		{
		     AudioController.Play("Walk");
		}
		
		GeneralObject ect = Framework.map.GetNodeAt((int)Current.x, (int)Current.y).generalObj;
		// rot is the heading from the current tile toward the target, used only to rotate the
		// footprint effect.
		float rot = Utilities.TestRot(Current,toTest);
		if (ect != null)
		{
			if (ect.behaviour == GeneralObject.Behaviour.FillWater)
			{
				// splash!
				GameObject temp = GameData.Instance.MyEffect[7];
				// Effect prefabs come from GameData's MyEffect array by fixed index and are
				// spawned at the hero's grid position, keeping this component's z.
				temp = Instantiate(temp, new Vector3(owner.GetPosition().x,owner.GetPosition().y, this.transform.position.z),Quaternion.Euler(new Vector3(0,0,0))) as GameObject;
				
				// stop fire
				if (owner.isOnFire)
				{
					// Standing in water clears owner.isOnFire, stops the OnFire buff, posts a
					// message and spawns an effect whose text is emptied.
					owner.isOnFire = false;
					ELVAVEL_UI.instance.StopBuffSlow(TELNODOR.Buffs.OnFire);
					ELVAVEL_UI.instance.messageBox.AddEntry("Fire extinguished.");
					GameObject teha = GameData.Instance.MyEffect[26];
                    teha = Instantiate(teha, Main.ActiveHero.gameObject.transform.position, Quaternion.EulerRotation(new Vector3(0, 0, 0))) as GameObject;
                    teha.GetComponentInChildren<ChangeText>().NewText(string.Empty);
					AudioController.Play("StopFire");
				}
			}
            else if (ect.behaviour == GeneralObject.Behaviour.Slow)
            {
				// Slow tiles alternate: one check roots the hero (idle, travel cancelled, Stuck
				// sound) and the next check on a Slow tile releases, so every second step there is
				// stopped.
				if (!isrooted)
				{
                	owner.SetAction<Action_Idle>();
                	cursorDestination = CURSOR_DESTIONATION_INVALID;
					isrooted = true;	
					AudioController.Play("Stuck");
				}
				else
				{
					isrooted = false;	
				}
            }
			else if (ect.behaviour == GeneralObject.Behaviour.Curse && !Main.ActiveHero.isCursed)
            {
				// Curse applies only when the hero is not already cursed: curse value 20/20 for
				// Main.CurseDuration, shown as a Cursed buff.
				float duration = Main.CurseDuration;
                owner.isCursed = true;
				owner.statistics.myCurse.Set(20f, 20f);
				owner.statistics.myCurseDuration.Set(duration, duration);

                
                GameObject isao = GameData.Instance.MyEffect[3];
                isao = Instantiate(isao, owner.transform.position, Quaternion.EulerRotation(new Vector3(-90, 0, 0))) as GameObject;
                
                ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Cursed, duration, 20F);
                AudioController.Play("Acid");
            }
		}
		else
		{
			// Puff of smoke when walking
			GameObject temp;
			// Dry ground alternates between two footprint prefabs using stepright, each rotated by
			// rot.
			if (stepright)
			{
				temp = GameData.Instance.MyEffect[5];
			}
			else
			{
				temp = GameData.Instance.MyEffect[6];
			}
			stepright = !stepright;
			temp = Instantiate(temp, new Vector3(owner.GetPosition().x,owner.GetPosition().y, this.transform.position.z),Quaternion.Euler(new Vector3(0,0,rot))) as GameObject;
			
		}
	}

	/// <summary>
	/// punch the world geometry if blocked in direction
	/// </summary>
	/// <param name="toTest">To test.</param>
	void StepDir(Vector2 toTest)
	{
		// A punch plus the standard lockout, used by GoCheckSpecial for objects that block the
		// hero.
		owner.PunchIt(toTest);
		StartCoroutine(WaitaBit(waitDuration));
	}

	/// <summary>
	/// Go check the special object met
	/// </summary>
	/// <param name="toTest">Target to test.</param>
	/// <param name="isCursor">If set to <c>true</c> is cursor action, if <c>false</c> was AWSD action.</param>
	void GoCheckSpecial(Vector2 toTest, bool isCursor)
	{
		// Callers only call this when the tile holds a miscellaneous object. Its ID picks the text
		// entry to show; IDs are 1-based, so id n reads index n - 1.
		MapObject miscT = Framework.map.GetNodeAt((int)toTest.x, (int)toTest.y).miscellaneous;
		int id = miscT.ID;
		
		// The hero is idled before any case; cases that move set a new action afterwards.
		owner.SetAction<Action_Idle>();
		switch (miscT.objectsubType)
		{
			case MapObject.ObjectSubType.Default:
				StepDir(toTest);
				AudioController.Play("HitWall");
				if (isCursor)
				{
					owner.SetAction<Action_Idle>();
					cursorDestination = CURSOR_DESTIONATION_INVALID;
				}
				break;
			case MapObject.ObjectSubType.Door:
				// A closed door is swapped for its DestroyedName object and the hero steps onto
				// the tile in the same call, with hunger cost and lockout like a normal step.
				Framework.CreateMapObject(MapObject.ObjectType.Miscellaneous, miscT.DestroyedName,(int)toTest.x, (int)toTest.y, Framework.map);
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Walk)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Walk;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
				if(Main.ActiveHeroStats.UseHunger){Main.ActiveHero.statistics.Nutrition.Modify(-Main.fatigueFactor);}
				owner.SetAction<Action_MoveTo>(toTest);
				owner.MoveIt();
				StartCoroutine(WaitaBit(waitDuration));
				AudioController.Play("OpenDoor");
				break;
			case MapObject.ObjectSubType.Panel:
				if (id == 1)
				{
					// Panel 1 cycles tips: TipNumi runs 1 to TIPS.Length and wraps, so with 5
					// tips, 5 becomes 6, which exceeds 5 and resets to 1, showing TIPS[0].
					Main.TipNumi += 1;
					if (Main.TipNumi > Main.TIPS.Length)
						Main.TipNumi = 1;
					
					ELVAVEL_UI.instance.ShowMyInfoPanel(Main.InfoPanels[0] + "TIP #" + Main.TipNumi + ": " + Main.TIPS[Main.TipNumi - 1]);
				}
				else
					if (id != 0)
					{
						// Other non-zero panels show their own entry; a panel with id 0 acts like
						// a wall.
						ELVAVEL_UI.instance.ShowMyInfoPanel(Main.InfoPanels[id - 1]);
					}
					else
					{
						StepDir(toTest);
						AudioController.Play("HitWall");
					}
				
			break;
			case MapObject.ObjectSubType.Faery:
				AudioController.Play("Dialog");
				ELVAVEL_UI.instance.ShowMyInfoFaery(Main.InfoFaery[id - 1]);
				// The faery is removed after speaking, so its message shows once.
				Framework.DestroyMapObject(miscT);
			 	break;
			case MapObject.ObjectSubType.Captain:
				AudioController.Play("Dialog");
				if(Main.isTutorial)
				{
					// During the tutorial the game is saved at each captain and InfoCaptainNumi
					// remembers its id; outside the tutorial the value is 0.
					SaveGame.Slot(7);
					SaveGame.PlayerPref();
					Framework.SaveGame();	
					Main.InfoCaptainNumi = id;
				}else
					Main.InfoCaptainNumi = 0;
				
				// Captains 2, 4 and 9 check a requirement first: if unmet a reminder entry is
				// shown and stored in TutoReminder and the captain stays; if met its own entry is
				// shown and it is removed.
				if (id == 2)
				{
				    bool found = false;
					// Captain 2 requires both hands equipped.
					if((Main.ActiveHero.inventory.mainHand != null & Main.ActiveHero.inventory.offHand != null)){found = true;}
				
					if (!found)
					{
						ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[18], "tuto1b");
						Main.TutoReminder = Main.InfoCaptain[18];
					}
					else
					{
						ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[id - 1], "tuto2");
						Main.TutoReminder = Main.InfoCaptain[id - 1];
						Framework.DestroyMapObject(miscT);
					}
				}else
					if (id == 4)
					{
					    bool found = false;
						 // Captain 4 is satisfied by an item named Helm in the bag or anything in
						 // the head slot.
						 for (int i = 0; i < Main.ActiveHero.inventory.items.Count; i++)
					    {
					        if (Main.ActiveHero.inventory.items[i].Name == "Helm")
					        {
					            found = true;
					        }
					    }
				        if(Main.ActiveHero.inventory.head != null){found = true;}
					
						if (!found)
						{
							ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[12], "tuto4b");
							Main.TutoReminder = Main.InfoCaptain[12];
						}
						else
						{
							ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[id - 1], "tuto4");
							Main.TutoReminder = Main.InfoCaptain[id - 1];
							Framework.DestroyMapObject(miscT);
						}
					}else
					if (id == 9)
					{
					    bool found = false;
				        // Captain 9 needs a ranged item equipped and ranged wielding selected.
				        if (Main.ActiveHero.inventory.ranged != null & Main.myActiveWeaponRanged == TELNODOR.Wielded.Ranged)
					    {
					        found = true;
					    }
					
						if (!found)
						{
							ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[15], "tuto8b");
							Main.TutoReminder = Main.InfoCaptain[15];
						}
						else
						{
							ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[id - 1], "tuto9");
							Main.TutoReminder = Main.InfoCaptain[id - 1];
							Framework.DestroyMapObject(miscT);
						}
					}else
				{
					// Remaining captains show entry id - 1 with key "tuto" plus id, so id 5 shows
					// InfoCaptain[4] with "tuto5", and are then removed.
					ELVAVEL_UI.instance.ShowMyInfoCaptain(Main.InfoCaptain[id - 1], "tuto" + id);
					Main.TutoReminder = Main.InfoCaptain[id - 1];
					Framework.DestroyMapObject(miscT);
				}
				break;
			case MapObject.ObjectSubType.Vendor:
				// Vendor and Werewolf raise a mode flag on Main before opening their panels.
				Main.isSelling = true;
				ELVAVEL_UI.instance.ShowMyInfoVendor(Main.InfoVendor[id - 1]);
			 	break;
			case MapObject.ObjectSubType.Werewolf:
				Main.isIdentifying = true;
				ELVAVEL_UI.instance.ShowMyInfoWerewolf(Main.InfoWerewolf[id - 1]);
			 	break;
			case MapObject.ObjectSubType.Scripture:
                 if (id != 0)
                 {
                     ELVAVEL_UI.instance.ShowMyInfoScripture(Main.Scriptures[id - 1]);
                 }
                 else
                 {
                     StepDir(toTest);
                     AudioController.Play("HitWall");
                 }			
			 	break;
			case MapObject.ObjectSubType.Tombstone:
				if (id != 0)
				{
					ELVAVEL_UI.instance.ShowMyInfoTomb(Main.Tombs[id - 1]);
				}
				else
				{
					// A tombstone with id 0 picks a random epitaph: Random.Range with ints
					// excludes the upper bound, so num runs 0 to Length - 1, and storing num + 1
					// as ID makes later visits show the same one.
					int num = Random.Range(0, Main.Tombs.Length);
					miscT.ID = num + 1;
					ELVAVEL_UI.instance.ShowMyInfoTomb(Main.Tombs[num]);
				}	
			 	break;
			case MapObject.ObjectSubType.Altar:
				// The altar switches on uncursing mode, records its tile and opens the equipment
				// panel.
				Main.isUncursing = true;
				Main.AltarUncursing = true;
				Main.AltarPos = new Vector2((int)toTest.x,(int)toTest.y);
				ELVAVEL_UI.instance.ToggleEquip();
			 	break;
            case MapObject.ObjectSubType.Vase:
                // Containers and furniture from here on are punched via StepDir and shudder, with
                // the Search animation.
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Barril:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Bush:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Shelf:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Sarcophagus:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Cocoon:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Chest:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.Pedestal:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.ArmorRack:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.WeaponRack:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
            case MapObject.ObjectSubType.ClosedDoor:
                StepDir(toTest);
                miscT.Shudder();
				if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Search)
				{
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Search;
					Main.ActiveHero.GetMapObject().TestAnimState();
				}
                break;
		}

	}

	/// <summary>
	/// Casts the spell
	/// </summary>
	void CastSpell()
	{
		// Builds the rune's projectile from the prefab named after the active rune's SpellSprite
		// under Resources/Prefabs/Spells, faces it toward positionSpell and tweens it there; the
		// tween lasts distance × baseSpeed, so 6 tiles take 0.3 s, and FinishSpell runs at the
		// end.
		float distSpell = Vector2.Distance(owner.GetPosition(), positionSpell);
		GameObject spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/"+(Main.myActiveRune.SpellSprite).name), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;

		myEffect = spell.GetComponent<ProjectileEffect>();
		AudioController.Play(myEffect.CastSound);

		Vector3 ownerpos = new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1);
		Vector3 targetpos = new Vector3(positionSpell.x,positionSpell.y, 1);
		
		Vector3 rdirection = targetpos - ownerpos;
		rdirection.Normalize();
		
		// Atan2 gives the heading in degrees: an offset of (1,1) yields 45°, straight left yields
		// 180°.
		float Rangle = (Mathf.Atan2(rdirection.y, rdirection.x)) * Mathf.Rad2Deg;				
		spell.gameObject.transform.rotation = Quaternion.Euler(0, 0, Rangle);		

		AudioController.Play(myEffect.CastSound);
		spell.transform.DOMove(targetpos, distSpell * baseSpeed, false).OnComplete(new TweenCallback(FinishSpell));
	}

	/// <summary>
	/// Tells the when spell has reached it's destion, than launch bliting
	/// </summary>
	void FinishSpell()
	{
		// Lifts the input lock and starts the effect of myEffect, which each launch overwrites, so
		// completion blits whichever projectile was launched most recently.
		canMoveAgain = true;
		if (myEffect != null)
			myEffect.StartToBlit();
	}

	/// <summary>
	/// Shoots the arrow, use concerned types of Ammo.
	/// </summary>
	/// <param name="dest">Dest.</param>
	void ShootArrow(Vector2 dest)
	{
		// Chooses the projectile prefab from the ranged item's type (plus the scepter's element or
		// the bow's ammo), records its display name in Main.lastRanged, and tweens it to dest like
		// CastSpell.
		Vector3 ownerpos = new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1);
		Vector3 targetpos = new Vector3(dest.x,dest.y, 1);
		
		float dd = Vector2.Distance(owner.GetPosition(), dest) ;
		Vector3 direction = targetpos - ownerpos;
		direction.Normalize();
		
		GameObject spell = new GameObject();
		
		if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.AttackRanged)
		{
        	Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.AttackRanged;
 			Main.ActiveHero.GetMapObject().TestAnimState();
		}
		switch(Main.ActiveHero.inventory.ranged.rangedType)
		{
			case Item.RangedType.Nothing:
				spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/Arrow"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
				Main.lastRanged = "Arrow";
				break;
			case Item.RangedType.Bow:
				if (Main.ActiveHero.inventory.ranged.myAmmoItem != null)
				{
					// Ammo named PoisonArrows gets the poison prefab; any other bow ammo gets the
					// plain arrow.
					if(Main.ActiveHero.inventory.ranged.myAmmoItem.Name == "PoisonArrows")
						{
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/PoisonArrow"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
							Main.lastRanged = "PoisonArrow";
						}
					else
					{
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/Arrow"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Arrow";
					}
				}
				break;
			case Item.RangedType.Slingshot:
				spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/Stone"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
				Main.lastRanged = "Stone";
				break;
			case Item.RangedType.Scepter:
				switch(Main.ActiveHero.inventory.ranged.AttackElement)
				{
					// Basic and Magic scepters share the BoltMagic prefab.
					case TELNODOR.attackElement.Basic:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltMagic"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Magic Bolt";
						break;
				case TELNODOR.attackElement.Magic:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltMagic"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Magic Bolt";
						break;
				case TELNODOR.attackElement.Fire:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltFire"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Fire Bolt";
						break;
				case TELNODOR.attackElement.Water:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltWater"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Water Bolt";
						break;
				case TELNODOR.attackElement.Earth:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltEarth"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Earth Bolt";
						break;
				case TELNODOR.attackElement.Electricity:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltElectric"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Electric Bolt";
						break;
				case TELNODOR.attackElement.Void:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltVoid"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Void Bolt";
						break;
				case TELNODOR.attackElement.Poison:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltPoison"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Poison Bolt";
						break;
				case TELNODOR.attackElement.Divine:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltDivine"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Divine Bolt";
						break;
				case TELNODOR.attackElement.Chaos:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltChaos"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Chaos Bolt";
						break;
				case TELNODOR.attackElement.Wind:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltWind"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Wind Bolt";
						break;
				case TELNODOR.attackElement.Nature:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltNature"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Nature Bolt";
						break;
				case TELNODOR.attackElement.Death:
						spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/BoltDeath"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
						Main.lastRanged = "Death Bolt";
						break;
				}
				break;
			case Item.RangedType.Crossbow:
				spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/Bolt"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
				Main.lastRanged = "Bolt";
				break;
			default:
				spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/Arrow"), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;
				Main.lastRanged = "Arrow";
				break;
		}

		myEffect = spell.GetComponent<ProjectileEffect>();
		
		float Rangle = (Mathf.Atan2(direction.y, direction.x)) * Mathf.Rad2Deg;				
		spell.gameObject.transform.rotation = Quaternion.Euler(0, 0, Rangle);		
		if (myEffect != null)
			AudioController.Play(myEffect.CastSound);
		// FinishSpell also lifts the input lock when this tween completes.
		spell.transform.DOMove(dest, dd * baseSpeed, false).OnComplete(new TweenCallback(FinishSpell));
		
	}

	/// <summary>
	/// Throw a weapon.
	/// </summary>
	/// <param name="dest">Destination.</param>
	/// <param name="name">Name of weapon.</param>
	void ThrowWeapon(Vector2 dest, string name)
	{
		Vector3 ownerpos = new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1);
		Vector3 targetpos = new Vector3(dest.x,dest.y, 1);
		float d = Vector2.Distance(owner.GetPosition(), dest);
		
		if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.AttackRanged)
		{
        	Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.AttackRanged;
 			Main.ActiveHero.GetMapObject().TestAnimState();
		}

		Vector3 direction = targetpos - ownerpos;
		direction.Normalize();
		// Prefab names are singular, so plural stack names are mapped: Stones to Stone, Arrows to
		// Arrow, PoisonArrows to PoisonArrow; other names are used as given and stored in
		// Main.lastThrown.
		if (name == "Stones")
			name = "Stone";
		if (name == "Arrows")
			name = "Arrow";
		if (name == "PoisonArrows")
			name = "PoisonArrow";

		Main.lastThrown = name;
		GameObject spell = Instantiate(Resources.Load<GameObject>("Prefabs/Spells/"+name), new Vector3(owner.GetPosition().x,owner.GetPosition().y, 1), Quaternion.identity) as GameObject;

		SpriteRenderer sr = null;
		// Names ending in "ion" take the potion path: the sprite is replaced only when potionDico
		// maps the name to a key potionLookID knows; its values are 1-based, so 3 selects
		// potionsSprite[2].
		if(name.Substring(name.Length-3) == "ion")
		{
			sr = spell.GetComponent<SpriteRenderer>();

			if (Main.potionDico.ContainsKey(name) && Main.potionLookID.ContainsKey(Main.potionDico[name]))
			{
				sr.sprite = GameData.Instance.potionsSprite[Main.potionLookID[Main.potionDico[name]]-1];
			}	
		}
		myEffect = spell.GetComponent<ProjectileEffect>();
		
		float Rangle = (Mathf.Atan2(direction.y, direction.x)) * Mathf.Rad2Deg;				
		spell.gameObject.transform.rotation = Quaternion.Euler(0, 0, Rangle);		
		AudioController.Play(myEffect.CastSound);
		spell.transform.DOMove(dest, d * baseSpeed, false).OnComplete(new TweenCallback(FinishSpell));
		
	}

	/// <summary>
	/// Starts the sleep.
	/// </summary>
	public void StartSleep()
	{
		// Does nothing during a lockout. Called while asleep it wakes the hero; otherwise the hero
		// sleeps only when CantSleep finds no reason, getting the Sleeping buff and icon and
		// facing right.
		if (canMoveAgain)
		{
			StartCoroutine(WaitaBit(waitDuration));
			if (isSleeping)
			{
				EndSleep();
				ELVAVEL_UI.instance.StopBuff(TELNODOR.Buffs.Sleeping);
				ELVAVEL_UI.instance.SleepIcoOff();
				ELVAVEL_UI.instance.HideInfoBuff();
			}
			else
				if (!CantSleep())
				{
					isSleeping = true;
					ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Sleeping, 1000, 1f);
					ELVAVEL_UI.instance.SleepIcoOn();
					if(Main.ActiveHero.GetMapObject().myAnimState != TELNODOR.AnimState.Sleep)
					{
						Main.ActiveHero.Child.transform.localScale = new Vector3 (1, 1, 1);
						Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Sleep;
						Main.ActiveHero.GetMapObject().TestAnimState();
					}
				}
		}
	}
	
	/// <summary>
	/// Ends the sleep.
	/// </summary>
	public void EndSleep()
	{
		// Clears sleep mode and removes its buff, icon and info display.
		isSleeping = false;
		ELVAVEL_UI.instance.StopBuff(TELNODOR.Buffs.Sleeping);
		ELVAVEL_UI.instance.SleepIcoOff();
		ELVAVEL_UI.instance.HideInfoBuff();
	}
	public void SleepTest ()
	{
		// Called on idle frames while asleep; wakes the hero once CantSleep gives a reason, so
		// that reason's message is posted once at waking.
		if(CantSleep())
			EndSleep();
		
	}

	/// <summary>
	/// Starts the run mode.
	/// </summary>
	public void StartRun()
	{
		// Toggle under lockout: ends an active run, otherwise starts one unless CantRun. Starting
		// clears fighting, hides the life bar when AutoBar is on, resets to Idle, adds a
		// movement-speed buff of 100 and shows a Running buff lasting the current Constitution,
		// truncated, so 14.6 gives 14.
		if (canMoveAgain)
		{
			StartCoroutine(WaitaBit(waitDuration));
			if (isRunning)
			{
				EndRun();
				ELVAVEL_UI.instance.StopBuff(TELNODOR.Buffs.Running);
				ELVAVEL_UI.instance.HideInfoBuff();
				ELVAVEL_UI.instance.RunIcoOff();
			}
			else
			{
				if(!CantRun())
				{
					AudioController.Play("Run");
					ELVAVEL_UI.instance.RunIcoOn();
					owner.isFighting = false;
					if(Main.AutoBar){owner.lifeBar.SetActive(false);}
					Main.ActiveHero.GetMapObject().myAnimState = TELNODOR.AnimState.Idle;
					Main.ActiveHero.GetMapObject().TestAnimState();
					isRunning = true;
					owner.statistics.movementSpeed.SetBuff(100);
					ELVAVEL_UI.instance.SetUpBuff(TELNODOR.Buffs.Running, (int)owner.GetTotalStatistics().Constitution.Current, 1f);
					ELVAVEL_UI.instance.ChangeFace();
				}
			}
		}
	}
	
	/// <summary>
	/// Ends the run mode.
	/// </summary>
	public void EndRun()
	{
		// Resets the movement-speed buff to 0 and removes the Running buff and icon.
		isRunning = false;
		owner.statistics.movementSpeed.SetBuff(0);
		ELVAVEL_UI.instance.StopBuff(TELNODOR.Buffs.Running);
		ELVAVEL_UI.instance.HideInfoBuff();
		ELVAVEL_UI.instance.RunIcoOff();
	}
	
	public void RunTest ()
	{
		// Ends running once CantRun reports Nutrition at 250 or below.
		if(CantRun())
			EndRun();
		
	}

	/// <summary>
	/// Uses the stairs like if we where Falling
	/// </summary>
	public void TeleportFallIn()
	{
		// Invoked 0.8 s after a fall: the hero is placed at Main.MapExit, and BackFromScreen then
		// uses the teleport found on that tile.
		owner.SetPosition(Main.MapExit);
		ELVAVEL_UI.instance.BlackScreenOn();
		StartCoroutine(BackFromScreen());
	}

	/// <summary>
	/// Wait for a bit.
	/// </summary>
	/// <returns>The for a bit.</returns>
	/// <param name="duration">Duration.</param>
	IEnumerator WaitaBit(float duration)
	{
		// Only the first caller in a lockout clears canMoveAgain and restores it after the
		// duration; calls made while it is already false end at once, so overlapping calls never
		// extend the lock. A step calling WaitaBit(0.1) at t = 0 unlocks near t = 0.1.
		if (canMoveAgain)
		{
			canMoveAgain = false;
			yield return new WaitForSeconds(duration);
			canMoveAgain = true;
		}
		yield return null;
	}

	/// <summary>
	/// Test if the hero cant sleep, in fight etc...
	/// </summary>
	/// <returns><c>true</c>, if sleep was cantd, <c>false</c> otherwise.</returns>
	bool CantSleep()
	{
		// Reasons are checked in order and only the first is reported: in a fight, fully rested
		// (health and mana both at max), or Nutrition at 250 or below.
		bool cant = false;
		if (owner.isFighting)
		{
			cant = true;
			ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Can't rest in fight.<color=white>");
			AudioController.Play("NotGood");
		}
		else
			if (owner.statistics.health.Current == owner.statistics.health.Max && owner.statistics.mana.Current == owner.statistics.mana.Max )
			{
				cant = true;
				ELVAVEL_UI.instance.messageBox.AddEntry("<color=yellow>Fully rested.<color=white>");
			}
		else
			if (owner.statistics.Nutrition.Current <= 250)
			{
				cant = true;
				ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Too hungry to sleep.<color=white>");
				AudioController.Play("NotGood");
			}
		return cant;
	}

	/// <summary>
	/// Test if the hero cant Run, hungry etc...
	/// </summary>
	/// <returns><c>true</c>, if run was canted, <c>false</c> otherwise.</returns>
	bool CantRun()
	{
		bool cant = false;
		// Running is refused only when Nutrition is 250 or below.
		if (owner.statistics.Nutrition.Current <= 250)
		{
			cant = true;
			ELVAVEL_UI.instance.messageBox.AddEntry("<color=red>Too weak to run.<color=white>");
			AudioController.Play("NotGood");
		}
		return cant;
	}

	/// <summary>
	/// Reshoot Ranged weapons for Fast Shooting
	/// </summary>
	void ReShoot()
	{
		// The target comes from positionToAttack, set by the Elven Speed branch just before the
		// Invoke.
		TryShoot(positionToAttack);
	}

	/// <summary>
	/// Screen loader handle at teleporting, the stairs by command, or the more elegant one when the player doesn't have a choice...
	/// </summary>
	IEnumerator BackFromScreen()
	{
		// Reads the teleport on the hero's current tile and shows the loader only when that map
		// must be generated; after 1 s behind the black screen it sets the teleport action and
		// simulates a turn.
		GeneralObject tele =  Framework.map.GetNodeAt((int)(owner.GetPosition().x),(int)(owner.GetPosition().y)).generalObj;
		// Only loads the little loader if not on cache, cached world being merely empty.
		if (Framework.mapLoader.isToBeGenerated(tele.teleport_loadMapID))
		{
		    ELVAVEL_UI.instance.loader.SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		
		AudioController.Play("Stairs");
		owner.SetAction<Action_InteractWithTeleport>();
		Framework.SimulateTurn();
	}

	/// <summary>
	/// Extermination, Congratulation
	/// </summary>
	IEnumerator BeforeTheEnd ()
	{
		// After 0.5 s the tutorial returns to the main menu; otherwise final stats are computed,
		// the game quits, the chosen slot (SlotChoice is 1-based) is marked free and named
		// "Empty", and player prefs are saved before the end scene loads.
		yield return new WaitForSeconds(0.5f);

		if(Main.isTutorial)
		{
			Application.LoadLevel("MainMenu");
		}
		else
		{
			Main.ActiveHero.CalcDeadStat();
			Framework.QuitGame();
			Main.SlotFull[Main.SlotChoice - 1] = false;
			Main.SlotName[Main.SlotChoice - 1] = "Empty";
			SaveGame.PlayerPref();
			Application.LoadLevel("EndMenu");
		}
	}

}
}
