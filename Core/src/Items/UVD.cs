namespace A
{
	/// <summary>A data set whose changes since the last accept can be undone.</summary>
	public interface UVD
	{
		void RejectChanges();
	}
}
