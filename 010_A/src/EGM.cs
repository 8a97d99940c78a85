using System.IO;

namespace A
{
	internal sealed class EGM
	{
		/// <summary>
		/// One shared stream for the whole process; null until assigned.
		/// </summary>
		internal static MemoryStream I;
	}
}
