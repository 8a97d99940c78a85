using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The message threads (JOH.ET): UD finds one by number or by its numbers, JB makes one.</summary>
	public interface NOH : IEnumerable
	{
		OOH UD(int id);

		OOH UD(string[] numbers);

		OOH JB(int id);

		OOH JB(int id, string[] numbers, DateTime time);

		void Clear();

		bool UL(OOH thread);

		void RemoveAt(int index);

		[IndexerName("VL")]
		OOH this[int index] { get; }
	}
}
