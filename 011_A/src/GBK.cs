using System;

namespace A
{
	/// <summary>
	/// An item's identity on the phone (a message's, a contact's): the folder Z it is in, its number
	/// AB and its unique id bn of BB bytes.
	/// </summary>
	internal struct GBK
	{
		public int Z;
		public int AB;
		public int BB;
		public IntPtr bn;
	}
}
