using System.IO;

namespace A
{
	internal sealed class SGC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static FileInfo I;
	}
}
