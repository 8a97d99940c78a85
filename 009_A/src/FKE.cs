namespace A
{
	/// <summary>
	/// The licence type the licence server answers (EKE.DB, through DKE): Free keeps the
	/// registration, Particular carries a message, Location withdraws the registration.
	/// </summary>
	public enum FKE
	{
		Free = 0,
		Particular = 1,
		Location = 2,
	}
}
