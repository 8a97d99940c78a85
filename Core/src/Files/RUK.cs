using System;
using System.Collections.Generic;

namespace A
{
	/// <summary>
	/// Media types of files: AB gives the file extension, without its dot, of a content type (XIH.DD,
	/// such as "audio/mpeg"), or an empty string for a type it does not know. 009_A's DUI names a
	/// track without an extension by it. IsAudio tells whether an extension is an audio type's
	/// (011_A counts music files by it).
	/// </summary>
	public static class RUK
	{
		private static readonly Dictionary<string, string> extensions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "audio/mpeg", "mp3" },
			{ "audio/mp3", "mp3" },
			{ "audio/mp4", "m4a" },
			{ "audio/x-m4a", "m4a" },
			{ "audio/aac", "aac" },
			{ "audio/wav", "wav" },
			{ "audio/x-wav", "wav" },
			{ "audio/x-ms-wma", "wma" },
			{ "audio/ogg", "ogg" },
			{ "audio/flac", "flac" },
			{ "audio/amr", "amr" },
			{ "audio/midi", "mid" },
			{ "video/mp4", "mp4" },
			{ "video/x-m4v", "m4v" },
			{ "video/quicktime", "mov" },
			{ "video/3gpp", "3gp" },
			{ "video/x-msvideo", "avi" },
			{ "video/x-ms-wmv", "wmv" },
			{ "image/jpeg", "jpg" },
			{ "image/png", "png" },
			{ "image/gif", "gif" },
			{ "image/bmp", "bmp" },
		};

		public static string AB(string contentType)
		{
			if (string.IsNullOrEmpty(contentType))
			{
				return string.Empty;
			}
			int parameters = contentType.IndexOf(';');
			string type = (parameters < 0 ? contentType : contentType.Substring(0, parameters)).Trim();
			string extension;
			return extensions.TryGetValue(type, out extension) ? extension : string.Empty;
		}

		public static bool IsAudio(string extension)
		{
			foreach (KeyValuePair<string, string> type in extensions)
			{
				if (type.Key.StartsWith("audio/", StringComparison.OrdinalIgnoreCase) && string.Equals(type.Value, extension, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
