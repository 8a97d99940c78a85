using System;

namespace A
{
	/// <summary>The type of a folder's details (ACK), as AGK sizes and reads them.</summary>
	internal sealed class UIK
	{
		internal static RuntimeTypeHandle I()
		{return typeof(ACK).TypeHandle;}
	}
}
