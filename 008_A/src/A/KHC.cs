namespace A
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A phone as 008_A's message store (IIC) and contact manager (NIC) see it: its records MC,
	/// which XB gives by kind, and its address book ZB. A backup device (012_A's
	/// BackupMobileDevice) is one, and so is an Android phone.
	/// </summary>
	internal interface KHC
	{
		IRecordSource MC { get; }

		VKH ZB { get; }
	}

	/// <summary>
	/// The records of a phone (KHC.MC): XB gives those of a kind, null when the phone holds none
	/// of them; Write puts those of a kind in their place on the phone, false when it refuses them.
	/// 012_A's backup file (JWB) is one, which refuses every write.
	/// </summary>
	internal interface IRecordSource
	{
		T[] XB<T>();

		bool Write<T>(T[] records);
	}

	/// <summary>
	/// A list's changes saved among a phone's records of their kind (KJC, JIC): a changed item's
	/// record takes the place of the one of its number, a deleted item's leaves, and an added item
	/// joins under the next number the phone has not given, as a phone numbers what it is sent; the
	/// phone's other records stay as they are, loaded or not.
	/// </summary>
	internal static class RecordChanges
	{
		internal static bool Save<R>(IRecordSource phone, IEnumerable<VVD<R>> changes, Func<R, int> number, Action<R, int> renumber) where R : class, ICloneable, new()
		{
			List<R> records = new List<R>(phone.XB<R>() ?? new R[0]);
			int last = 0;
			foreach (R record in records)
			{
				last = Math.Max(last, number(record));
			}
			foreach (VVD<R> item in changes)
			{
				if (item.BU == YVD.Added)
				{
					renumber(item.AQ, ++last);
				}
				else
				{
					records.RemoveAll(record => number(record) == number(item.AQ));
				}
				if (item.BU != YVD.Deleted)
				{
					records.Add(item.AQ);
				}
			}
			return phone.Write(records.ToArray());
		}
	}
}
