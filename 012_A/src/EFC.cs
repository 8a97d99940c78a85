using System.Data;

namespace A
{
	internal sealed class EFC
	{
		/// <summary>
		/// Null passes through. A non-DataRow value throws InvalidCastException.
		/// </summary>
		internal static DataRow I(object value)
		{
			return (DataRow)value;
		}
	}
}
