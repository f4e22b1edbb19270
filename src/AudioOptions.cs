/*
 * Two enums: one sets how sub-items are picked, the other whether a sub-item is a clip or an item.
 */
using System;

public enum AudioPickSubItemMode
{
	Disabled,
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst,
	RandomNotSameTwiceOddsEvens
}

public enum AudioSubItemType
{
	Clip,
	Item
}
