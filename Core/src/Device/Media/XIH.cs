using System.Drawing;
using System.IO;

namespace A
{
	/// <summary>
	/// A file on a phone: name JC, extension LC, path NC, content type DD, storage CD, flags XC; FC
	/// opens it, EC copies it out to a target entry, YB writes its thumbnail of a size to one.
	/// </summary>
	public interface XIH
	{
		string JC { get; }

		string LC { get; }

		string NC { get; }

		string DD { get; }

		CJH CD { get; }

		DJH XC { get; }

		Stream FC(PUK mode, FileOptions options);

		MMK EC(VYJ target, BKK callback, object state);

		MMK YB(VYJ target, Size size, BKK callback, object state);
	}
}
