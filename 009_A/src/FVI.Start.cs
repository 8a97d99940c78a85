namespace A
{
	/// <summary>
	/// The start of the program's logs, the other half of FVI.
	/// </summary>
	public partial class FVI
	{
		/// <summary>The size past which a log of an earlier run is deleted at the start.</summary>
		private const long LogSizeLimit = 10L * 1024 * 1024;

		/// <summary>
		/// Deletes the two logs in the data folder when they have grown past the limit, and sends
		/// this run's log lines to the first (pw(), which a feedback sends along).
		/// </summary>
		private void OB()
		{
			DeleteFileIfLarger(pw(), LogSizeLimit);
			DeleteFileIfLarger(py(), LogSizeLimit);
			OUK.LogFile = pw();
		}
	}
}
