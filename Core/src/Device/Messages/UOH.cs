using System.Collections;

namespace A
{
	/// <summary>The attachments of a message (ROH.GT): JB adds one (title, file name, kind of content, media type), UL removes one.</summary>
	public interface UOH : IEnumerable
	{
		TOH JB(string title, string fileName, string contentType, ZALRELIN.Device.MediaType type);

		bool UL(TOH item);
	}
}
