using System;
using System.Reflection;

namespace A
{
	internal sealed class TEM
	{
		/// <summary>
		/// Returns a type handle, not an attribute instance or value.
		/// </summary>
		internal static RuntimeTypeHandle I()
		{
			return typeof (AssemblyCompanyAttribute).TypeHandle;
		}
	}
}
