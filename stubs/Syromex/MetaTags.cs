// Stands in for the maker's tag-reading library (Syromex.Multimedia.MetaTags): a thin adapter over
// TagLib# (the TagLibSharp package), whose File has the shape this library's AbstractMetaFile has. A
// podcast's feed and dates, which TagLib# reads as frames or boxes of their own, are given by GetTag
// as a MetaTag: from the ID3v2 podcast frames (PCST, WFED, TDRL) or from the MP4 boxes (pcst,
// purl, purd, the release day). Also the record a track's tags fill (TagInfo) and its fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using TagLib;

namespace Syromex.Multimedia.MetaTags
{
	public sealed class AbstractMetaFile : IDisposable
	{
		/// <summary>A file to read, by name and streams (TagLib#'s).</summary>
		public interface IFileAbstraction : File.IFileAbstraction
		{
		}

		readonly File file;

		AbstractMetaFile(File file)
		{
			this.file = file;
		}

		/// <summary>Reads the file's tags and properties; a file TagLib# cannot read throws.</summary>
		public static AbstractMetaFile Create(IFileAbstraction abstraction)
		{
			return new AbstractMetaFile(File.Create(abstraction));
		}

		public Properties Properties {
			get { return file.Properties; }
		}

		public Tag Tag {
			get { return file.Tag; }
		}

		/// <summary>The podcast (or MP4) tag of the file, or null when it has none.</summary>
		public MetaTag GetTag(TagTypes type)
		{
			if (type == TagTypes.Podcast) {
				var id3 = file.GetTag(TagLib.TagTypes.Id3v2) as TagLib.Id3v2.Tag;
				if (id3 == null || (id3.GetTextAsString("PCST") == null && TagLib.Id3v2.UrlLinkFrame.Get(id3, "WFED", false) == null))
					return null;
				TagLib.Id3v2.UrlLinkFrame feed = TagLib.Id3v2.UrlLinkFrame.Get(id3, "WFED", false);
				return new MetaTag(feed == null ? null : feed.ToString(), Date(id3.GetTextAsString("TDRL")), DateTime.MinValue);
			}
			var apple = file.GetTag(TagLib.TagTypes.Apple) as TagLib.Mpeg4.AppleTag;
			if (apple == null)
				return null;
			return new MetaTag(First(apple.GetText(ByteVector.FromString("purl", StringType.Latin1))), Date(First(apple.GetText(ByteVector.FromString("\u00a9day", StringType.Latin1)))), Date(First(apple.GetText(ByteVector.FromString("purd", StringType.Latin1)))));
		}

		public void Dispose()
		{
			file.Dispose();
		}

		static string First(string[] texts)
		{
			return texts != null && texts.Length > 0 ? texts[0] : null;
		}

		static DateTime Date(string text)
		{
			DateTime date;
			return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out date) ? date : DateTime.MinValue;
		}
	}

	public enum TagTypes
	{
		Apple,
		Podcast,
	}

	/// <summary>A podcast's feed address and its release and purchase dates (MinValue when not given).</summary>
	public sealed class MetaTag
	{
		public MetaTag(string feedUrl, DateTime releaseDate, DateTime purchaseDate)
		{
			FeedUrl = feedUrl;
			ReleaseDate = releaseDate;
			PurchaseDate = purchaseDate;
		}

		public string FeedUrl { get; private set; }

		public DateTime ReleaseDate { get; private set; }

		public DateTime PurchaseDate { get; private set; }
	}

	/// <summary>The tag values a track record keeps by name (TagInfo.TagValues).</summary>
	public enum TagField
	{
		SortName,
		SortArtist,
		SortAlbum,
		SortAlbumArtist,
		SortComposer,

		SortTitle = SortName,
	}

	public interface ITagInfo
	{
		string GetTagValue(TagField field);
	}

	/// <summary>The tags of a track: values by field, its file's name, its volume level and length (ms).</summary>
	public class TagInfo : ITagInfo
	{
		readonly Dictionary<TagField, string> values = new Dictionary<TagField, string>();

		public Dictionary<TagField, string> TagValues {
			get { return values; }
		}

		/// <summary>The value of the field, or null when it has none.</summary>
		public string GetTagValue(TagField field)
		{
			string value;
			return values.TryGetValue(field, out value) ? value : null;
		}

		public string FileName { get; set; }

		public double VolumeLevel { get; set; }

		public long TotalTime { get; set; }
	}

	/// <summary>Where a recording is kept.</summary>
	public enum EnumRecordLocation
	{
		BASE,
		RECORD_BUTTON,
		RECORD,
	}

	/// <summary>An audio file whose sample rate may be changed (WavUtility, FlacUtility).</summary>
	public class FileType_t
	{
		public FileType_t(string path, int rate)
		{
			Path = path;
			Rate = rate;
		}

		public string Path { get; private set; }

		public int Rate { get; private set; }

		internal int PendingRate { get; set; }

		/// <summary>Takes the rate set for the file.</summary>
		public void UpdateRate()
		{
			if (PendingRate > 0)
				Rate = PendingRate;
		}
	}

	public static class WavUtility
	{
		/// <summary>Sets the rate a WAV or FLAC file takes; false for other files and rates of 0 or less.</summary>
		public static bool SetRateAbility(FileType_t file, int rate)
		{
			string extension = System.IO.Path.GetExtension(file.Path).ToLowerInvariant();
			if (rate <= 0 || (extension != ".wav" && extension != ".flac"))
				return false;
			file.PendingRate = rate;
			return true;
		}
	}

	/// <summary>The FLAC handler of a file (null for a file that is not FLAC).</summary>
	public sealed class FlacUtility
	{
		readonly FileType_t file;

		FlacUtility(FileType_t file)
		{
			this.file = file;
		}

		public static FlacUtility Singleton(FileType_t file)
		{
			return System.IO.Path.GetExtension(file.Path).ToLowerInvariant() == ".flac" ? new FlacUtility(file) : null;
		}

		public void ModifyRate()
		{
			file.UpdateRate();
		}
	}
}

namespace Syromex
{
	public enum CMM
	{
		Information,
		Warning,
		Error,
	}

	/// <summary>The library's message window; here the message goes to standard error.</summary>
	public static class ProcWin
	{
		public static void Show(string message, CMM kind)
		{
			Console.Error.WriteLine(kind + ": " + message);
		}
	}
}
