// Stands in for the maker's media-information library (Syromex.Multimedia.MediaInfo): its client of
// the remote media-info service, a COM server (the media converter's engine) that reads a file's
// streams and makes thumbnails. No COM server can be reached here: ServiceHelper.Create fails as COM
// does for a class that is not registered, and the callers go on without the service (they log it).
// Utility.C releases such an object; the wrapper and the string helper are the library's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Syromex.Multimedia.MediaInfo
{
	[Flags]
	public enum MediaInfoFlags
	{
		MF_None = 0,
		MF_GeneralInfo = 1,
		MF_AudioInfo = 2,
		MF_VideoInfo = 4,
	}

	public enum MediaInfoOptions
	{
		MIO_None = 0,
	}

	public enum ThumbnailFormat
	{
		Bitmap,
		Jpeg,
	}

	public interface IAudioStreamItem
	{
		int SampleRate { get; }
	}

	public interface IVideoStreamItem
	{
		int Width { get; }

		int Height { get; }
	}

	public interface ITrack
	{
		IList<IAudioStreamItem> AudioStreams { get; }

		IList<IVideoStreamItem> VideoStreams { get; }
	}

	/// <summary>What the service found of a file: its length in seconds and its tracks.</summary>
	public interface IMediaInfo
	{
		double Length { get; }

		IList<ITrack> Tracks { get; }
	}

	/// <summary>A thumbnail the service made: the picture's bytes.</summary>
	public interface IThumbnailPhoto
	{
		byte[] Data { get; }
	}

	public interface IRemoteMediaInfo
	{
		IMediaInfo GetMediaInfo(string path, StreamAccess stream, MediaInfoOptions options, MediaInfoFlags flags);

		IThumbnailPhoto GetThumbnail(string path, StreamAccess stream, int width, int height, MediaInfoFlags flags, ref double position);

		IThumbnailPhoto GetThumbnail(string path, StreamAccess stream, int width, int height, ThumbnailFormat format, ref double position);
	}

	/// <summary>A file's stream as the service reads it.</summary>
	public sealed class StreamAccess
	{
		public StreamAccess(Stream stream, string path, bool owned)
		{
			Stream = stream;
			Path = path;
			Owned = owned;
		}

		public Stream Stream { get; private set; }

		public string Path { get; private set; }

		public bool Owned { get; private set; }
	}

	public static class ServiceHelper
	{
		const int ClassNotRegistered = unchecked((int)0x80040154);

		/// <summary>The service's client: its COM server is not registered here.</summary>
		public static IRemoteMediaInfo Create()
		{
			throw new COMException("The media information service is not registered.", ClassNotRegistered);
		}
	}

	public static class Utility
	{
		/// <summary>Releases a COM object of the service (null and other objects are left).</summary>
		public static void C(object value)
		{
			if (value != null && Marshal.IsComObject(value))
				Marshal.ReleaseComObject(value);
		}
	}
}

namespace Syromex.Multimedia
{
	using Syromex.Multimedia.MediaInfo;

	/// <summary>A copy of what the service found, kept after the service's object is released.</summary>
	public sealed class IMediaMediaInfoWraper : IMediaInfo
	{
		readonly double length;
		readonly IList<ITrack> tracks;

		public IMediaMediaInfoWraper(IMediaInfo info)
		{
			length = info.Length;
			tracks = new List<ITrack>(info.Tracks ?? new ITrack[0]);
		}

		public double Length {
			get { return length; }
		}

		public IList<ITrack> Tracks {
			get { return tracks; }
		}
	}
}

namespace Syromex.DataBase
{
	public static class StringHelper
	{
		public static string Concat(params string[] parts)
		{
			return string.Concat(parts);
		}
	}
}
