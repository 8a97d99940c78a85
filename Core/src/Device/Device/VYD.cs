using System;

namespace A
{
	/// <summary>
	/// The events of a connection (RYD): RD its state changed, WD it is gone, PD an error, QD the
	/// phone is about to restart. 009_A's DeviceController names RD StateChanged and WD Lost (one
	/// event under two names each), and listens to Initialized (set up), Connecting and StepChanged
	/// (a step of the connect that asks the user).
	/// </summary>
	public interface VYD
	{
		event HZD RD;

		event EZD QD;

		event EventHandler WD;

		event EventHandler PD;

		event HZD StateChanged;

		event EventHandler Lost;

		event EventHandler Initialized;

		event HZD Connecting;

		event ConnectionStepEventHandler StepChanged;
	}
}
