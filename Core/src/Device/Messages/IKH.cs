namespace A
{
	/// <summary>An item of a data exchange (CKH.QD); its fields are HKH's.</summary>
	public interface IKH
	{
	}
}
