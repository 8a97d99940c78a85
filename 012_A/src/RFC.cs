using System.IO;

namespace A
{
	internal sealed class RFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static BinaryWriter I;
	}
}
