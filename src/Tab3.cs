/*
 * Serializable eight-value enum; None comes first, so default(Tab3) is None.
 */
using System;

[Serializable]
public enum Tab3
{
	None,
	Map,
	Forecast,
	Ranking,
	Selling,
	Expenses,
	SkippersStats,
	Treasure,
}
