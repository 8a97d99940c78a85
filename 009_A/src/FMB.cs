namespace A
{
	/// <summary>
	/// The backup of a phone among the devices connected (PHE.I): the backed-up device with the
	/// phone's serial number, or null when there is none. QSI makes it the destination of its
	/// source in the IOS_ForDetect mode.
	/// </summary>
	internal sealed class FMB
	{
		internal static LMH I(LMH device)
		{
			if (device == null)
			{
				return null;
			}
			foreach (LMH other in PHE.I)
			{
				if (other != device && other.NC.DR == UFE.BackedUp && other.NC.SerialNumber == device.NC.SerialNumber)
				{
					return other;
				}
			}
			return null;
		}
	}
}
