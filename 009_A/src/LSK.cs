namespace A
{
	/// <summary>
	/// The path of the program's exe.
	/// </summary>
	internal sealed class LSK
	{
		internal static readonly string I = typeof(LSK).Assembly.Location;
	}
}
