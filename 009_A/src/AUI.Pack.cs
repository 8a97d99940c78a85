namespace A
{
	public partial class AUI
	{
		/// <summary>
		/// Starts packing file, or the manager's own file when file is empty, for the data set
		/// targetname (OYH); the caller waits for it with Finish.
		/// </summary>
		public static OYH PackageOrUnpackFile(XIH manager, string file, IJH targetname)
		{
			OYH task = new OYH(manager, file, targetname);
			task.FB();
			return task;
		}
	}
}
