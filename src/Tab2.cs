/*
 * Serializable three-value enum; default(Tab2) is Buying, not None.
 */
using System;

[Serializable]
public enum Tab2
{
	Buying,
	PropertyResult,
	None,
}
