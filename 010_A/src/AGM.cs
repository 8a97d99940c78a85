using System.Runtime.InteropServices;

namespace A
{
	internal sealed class AGM
	{
		/// <summary>
		/// Overwrites the caller's handle with a HandleRef wrapping IntPtr.Zero.
		/// </summary>
		internal static void I(ref HandleRef handle)
		{
			handle = new HandleRef();
		}
	}
}
