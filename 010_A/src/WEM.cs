using System.Diagnostics;

namespace A
{
	internal sealed class WEM
	{
		/// <summary>
		/// Direct cast; throws InvalidCastException when value is not FileVersionInfo.
		/// </summary>
		internal static FileVersionInfo I(object value)
		{
			return (FileVersionInfo) value;
		}
	}
}
