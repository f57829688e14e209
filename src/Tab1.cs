/*
 * Serializable three-value enum; default(Tab1) is Booking, not None.
 */
using System;

[Serializable]
public enum Tab1
{
	Booking,
	BookingSelect,
	None,
}
