/*
 * Internal interface with one read-only flag saying whether the object is a singleton.
 */
using UnityEngine;
internal interface ISingletonMonoBehaviour
{
	bool isSingletonObject
	{
		get;
	}
}
