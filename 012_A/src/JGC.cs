using ZALRELIN.Device.BlackBerry;

namespace A
{
	internal sealed class JGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an OBC.
		/// </summary>
		internal static OBC I(object value)
		{
			return (OBC)value;
		}
	}
}
