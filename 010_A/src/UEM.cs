using System.Reflection;

namespace A
{
	internal sealed class UEM
	{
		/// <summary>
		/// Direct cast; throws InvalidCastException for any other attribute type.
		/// </summary>
		internal static AssemblyCompanyAttribute I(object value)
		{
			return (AssemblyCompanyAttribute) value;
		}
	}
}
