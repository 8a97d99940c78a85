namespace A
{
	/// <summary>A group of a data exchange (CKH.RD); its fields are EKH's.</summary>
	public interface DKH
	{
	}
}
