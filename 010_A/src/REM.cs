using System.Reflection;

namespace A
{
	internal sealed class REM
	{
		/// <summary>
		/// Direct cast; throws InvalidCastException for any other attribute type.
		/// </summary>
		internal static AssemblyProductAttribute I(object value)
		{
			return (AssemblyProductAttribute) value;
		}
	}
}
