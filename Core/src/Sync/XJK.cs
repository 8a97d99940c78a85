namespace A
{
	/// <summary>
	/// A data set that saves in batches: AN opens a batch (false when it cannot), BN closes it, DN
	/// saves it, ZM is the number of items a batch takes.
	/// </summary>
	public interface XJK
	{
		bool AN();

		void BN();

		MMK DN(BKK callback, object state);

		int ZM { get; }
	}
}
