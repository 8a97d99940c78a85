using System.Threading;

namespace A
{
	internal sealed class OEM
	{
		/// <summary>
		/// Null passes through; other delegate types throw InvalidCastException.
		/// </summary>
		internal static ThreadExceptionEventHandler I(object value)
		{
			return (ThreadExceptionEventHandler) value;
		}
	}
}
