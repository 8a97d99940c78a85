using System.IO;

namespace A
{
	internal sealed class SFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static BinaryReader I;
	}
}
