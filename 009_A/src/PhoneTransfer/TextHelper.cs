using A;

namespace PhoneTransfer
{
	/// <summary>
	/// The text helpers of the readable classes: Round is WUI's range text (a value put in its band
	/// of the step's width), Clean the text without the blanks around it.
	/// </summary>
	internal static class TextHelper
	{
		internal static string Clean(string text)
		{
			return text == null ? string.Empty : text.Trim();
		}

		internal static string Round(long value, long step)
		{
			return WUI.GetRangeText(value, step);
		}
	}
}
