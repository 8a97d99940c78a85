namespace A
{
	/// <summary>The items of a data exchange (CKH.QD); JB makes one.</summary>
	public interface GKH : System.Collections.Generic.ICollection<IKH>
	{
		IKH JB();
	}
}
