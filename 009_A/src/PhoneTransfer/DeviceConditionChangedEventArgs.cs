using System;
using A;

namespace PhoneTransfer
{
	/// <summary>
	/// The conditions of a phone changed: its device, its new condition bits (NewStates; a helper app
	/// is needed when bits 0x10001 or 0x10002 are both set) and whether it is set up.
	/// </summary>
	public class DeviceConditionChangedEventArgs : EventArgs
	{
		public DeviceConditionChangedEventArgs(LMH device, int newStates, bool isInitialized)
		{
			this.Device = device;
			this.NewStates = newStates;
			this.IsInitialized = isInitialized;
		}

		public LMH Device { get; private set; }

		public int NewStates { get; private set; }

		public bool IsInitialized { get; private set; }
	}
}
