namespace A
{
	/// <summary>
	/// A file on a phone: name JC, extension LC, path NC, content type DD, storage CD; EC copies it
	/// out to a target entry. 009_A's Notify.cs calls CD DeviceType and EC Unpack.
	/// </summary>
	public interface XIH
	{
		string JC { get; }

		string LC { get; }

		string NC { get; }

		string DD { get; }

		CJH CD { get; }

		MMK EC(VYJ target, BKK callback, object state);
	}
}
