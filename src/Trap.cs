/*
 * Map object holding trap data: targeted faction, damage, element, damage duration and trap kind.
 */
using UnityEngine;
using Elvavel;

public class Trap : MapObject
{
	public enum TargetFaction { Unknown, BadGuys, GoodGuys }
	public TargetFaction targetFaction;
	public float damages;	
	public TELNODOR.attackElement AttackElement;
	public TELNODOR.trapType TrapType;
	public float damagesDuration;
}
