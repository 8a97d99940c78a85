namespace A
{
	internal sealed class VFC
	{
		/// <summary>
		/// Throws InvalidCastException when value is not an IZM.
		/// </summary>
		internal static IZM I(object value)
		{
			return (IZM)value;
		}
	}
}
