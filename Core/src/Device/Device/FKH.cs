namespace A
{
	/// <summary>The groups of a data exchange (CKH.RD): UD finds one by number, JB makes one.</summary>
	public interface FKH : System.Collections.Generic.IEnumerable<DKH>
	{
		DKH UD(int id);

		DKH JB();
	}
}
