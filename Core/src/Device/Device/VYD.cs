using System;

namespace A
{
	/// <summary>The events of a connection (RYD): RD its state changed, WD it is gone, PD an error, QD the phone is about to restart.</summary>
	public interface VYD
	{
		event HZD RD;

		event EZD QD;

		event EventHandler WD;

		event EventHandler PD;
	}
}
