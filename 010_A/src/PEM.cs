using System;
using System.Reflection;

namespace A
{
	internal sealed class PEM
	{
		/// <summary>
		/// Returns a type handle, not an attribute instance or value.
		/// </summary>
		internal static RuntimeTypeHandle I()
		{
			return typeof (AssemblyProductAttribute).TypeHandle;
		}
	}
}
