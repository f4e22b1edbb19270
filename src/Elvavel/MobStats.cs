/*
 * Declares MobStats as an Actor subclass that adds no members of its own.
 */
using UnityEngine;
using TELNODOR;


namespace Elvavel {
	public class MobStats : Actor {
	}
}
