namespace A
{
	internal sealed class VGC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an LCC.
		/// </summary>
		internal static LCC I(object value)
		{
			return (LCC)value;
		}
	}
}
