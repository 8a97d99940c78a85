namespace A
{
	/// <summary>A phone's address book: contacts PO, groups ZF, accounts WQ, field labels XQ, and what it supports (SE).</summary>
	public interface VKH
	{
		BLH PO { get; }

		CLH ZF { get; }

		DLH WQ { get; }

		XKH XQ { get; }

		ELH SE { get; }
	}
}
