namespace A
{
	/// <summary>
	/// The state of the transfer window's buttons (UQK.AD). JTI sets 0 while the copy runs, 3 while
	/// it waits for a device to come back, 6 when the user cancelled and 2 when it is over; QSI sets
	/// Canceling while it asks, then Canceled, or Back (the running state) when the user goes on.
	/// </summary>
	public enum CRK
	{
		Back = 0,
		Canceling = 5,
		Canceled = 6,
	}
}
