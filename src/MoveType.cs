/*
 * Declares a serializable enum with two values, Time and Speed.
 */
using System;

[Serializable]
public enum MoveType
{
	Time,
	Speed,
}
