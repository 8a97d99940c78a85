using System;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The calls of a call log (NKH.LE): JB adds one.</summary>
	public interface PKH
	{
		QKH JB(string number, DateTime time, TimeSpan duration, RKH kind);

		void RemoveAt(int index);

		[IndexerName("VL")]
		QKH this[int index] { get; }
	}
}
