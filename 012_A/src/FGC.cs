using System;

namespace A
{
	internal sealed class FGC
	{
		/// <summary>
		/// Value comparison over all 16 bytes of both Guids.
		/// </summary>
		internal static bool I(Guid left, Guid right)
		{
			return left == right;
		}
	}
}
