namespace A
{
	/// <summary>
	/// The state of a message (or the kind of a playlist in 009_A's DUI). Aliases: I (011) = Unsent
	/// = Send_NotSent (002); Recv_Successed (002); Movies and Videos are 009_A's playlist kinds.
	/// </summary>
	public enum WOH
	{
		Unsent = 0,
		Recv_Successed = 1,
		Recv_Failed = 2,
		Archive = 3,
		DeliveryReport = 4,
		EmailMessage = 5,
		NotifyingRestrictedDeliveries = 6,
		UserNotification = 7,
		Movies = 8,
		Videos = 9,

		I = Unsent,
		Send_NotSent = Unsent,
	}
}
