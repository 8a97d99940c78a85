using A;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
namespace Syromex.iTunes
{
	/// <summary>
	/// The numbers are the kind values stored in the database, so they must not be renumbered.
	/// Members without an explicit value take the previous value plus one, so inserting or
	/// reordering a line shifts every implicit member after it. For example, SortSeries is 35 only
	/// because it follows SortComposer = 34.
	/// </summary>
	public enum HohmKind
	{
		Unknown01 = 1,
		MediaTitle,
		Album,
		Artist,
		Genre,
		Kind,
		Comments = 8,
		Category,
		Location = 11,
		Composer,
		Path,
		Grouping,
		Description = 18,
		DownloadURL,
		iTunesSummary = 22,
		iTunesPodcastKeywords,
		Series,
		Episode,
		Unknown1a,
		AlbumArtist,
		ContentRating,
		AssetInfo,
		SortName,
		SortAlbum,
		SortArtist,
		SortAlbumArtist,
		Unknown24 = 36,
		Unknown2b = 43,
		Copyright = 46,
		VersionName = 45,
		PackageName = 47,
		SortComposer = 34,
		SortSeries,
		FeedURL = 37,
		Unknown30 = 48,
		Unknown32 = 50,
		Unknown33 = 51,
		Flavor = 52,
		CloudArtworkToken = 54,
		ReDownloadParams = 56,
		Acount = 60,
		PlaylistTitle = 100,
		SmartCriteria,
		SmartInfo,
		Subscription,
		Unknown69 = 105,
		PodcastUnknown1 = 108,
		PlaylistItemTitle = 200,
		AlbumFeedURL = 305,
		ArtisName = 400,
		AlbumName = 300,
		AlbumNodeArtist = 301,
		AlbumNodeArtist2 = 302,
		AppTitle = 306,
		Unknown1F7 = 503,
		Unknown1FF = 511,
		Unknown202 = 514
	}
}
namespace A
{
	public enum DVG
	{
		I,
		Z,
		AB,
		BB,
		CB
	}
	public enum RTG
	{
		I,
		Z,
		AB
	}
	public enum GTG
	{
		I,
		Z
	}
	public enum OTG
	{
		I,
		Z,
		AB,
		BB
	}
	/// <summary>
	/// Several members are sums of others. For example, GB 2,105,344 is FB 2,097,152 plus 8,192,
	/// and QB 2,105,345 is GB plus 1.
	/// </summary>
	public enum TUG
	{
		I,
		Z,
		AB,
		BB = 12,
		CB = 4,
		DB = 6,
		EB = 8,
		FB = 2097152,
		GB = 2105344,
		HB = 2097154,
		IB = 2105346,
		JB = 33,
		KB = 35,
		LB = 64,
		MB = 66,
		NB = 1048576,
		OB = 8196,
		PB = 8198,
		QB = 2105345,
		RB = 4194304,
		SB = 8388608,
		TB = 16384
	}
	public enum IVG
	{
		I,
		Z,
		AB,
		BB,
		CB,
		DB,
		EB,
		FB,
		GB,
		HB,
		IB,
		JB,
		KB,
		LB,
		MB,
		NB,
		OB,
		PB,
		QB,
		RB,
		SB,
		TB,
		UB,
		VB,
		WB,
		XB,
		YB,
		ZB,
		AC,
		CC,
		EC,
		FC,
		GC,
		HC,
		IC,
		JC
	}
	public enum BVG
	{
		I = 7,
		Z = 28,
		AB,
		BB,
		CB,
		DB,
		EB,
		FB,
		GB = 42,
		HB = 52
	}
	/// <summary>
	/// BB is listed last but is 0, so it is the default value of this enum.
	/// </summary>
	public enum LVG
	{
		I = 2,
		Z,
		AB = 6,
		BB = 0
	}
	public static partial class OVG
	{
		/// <summary>
		/// This is a preloaded lookup from raw integer to code, and the readers below add new
		/// entries to it. Several keys share the same string, so a lookup by string is not unique.
		/// </summary>
		public static Dictionary<int, string> ed = new Dictionary<int, string>
		{
			{
				1751410285,
				"abd_"
			},
			{
				-1719976027,
				"bbbb"
			},
			{
				1751413613,
				"adr_"
			},
			{
				1751607405,
				"Atad"
			},
			{
				1752131693,
				"maim"
			},
			{
				1,
				"1bbb"
			},
			{
				65543,
				"gjbb"
			},
			{
				1140865536,
				"ltta"
			},
			{
				1010792557,
				";;<-"
			},
			{
				1751215213,
				"@alf"
			},
			{
				1751214445,
				"<alf"
			},
			{
				3,
				"3bbb"
			},
			{
				0,
				"0bbb"
			},
			{
				1751739501,
				"Bime"
			},
			{
				1751738733,
				"=ime"
			},
			{
				1752460397,
				"Dtxt"
			},
			{
				1752459629,
				"?txt"
			},
			{
				825308723,
				"37ln"
			},
			{
				380,
				"|bbb"
			},
			{
				2,
				"2bbb"
			},
			{
				1752462448,
				"Fxtg"
			},
			{
				320,
				"@bbb"
			},
			{
				842543672,
				"85dm"
			},
			{
				480,
				"`bbb"
			},
			{
				378,
				"zbbb"
			},
			{
				720,
				"dbbb"
			},
			{
				352,
				"`bbb"
			},
			{
				825506099,
				"7qdm"
			},
			{
				842413110,
				";qdm"
			},
			{
				841958223,
				"?ndm"
			},
			{
				230,
				"fbbb"
			},
			{
				842019888,
				"<ndm"
			},
			{
				825181007,
				"?88\r"
			},
			{
				875837748,
				"4jpg"
			},
			{
				875837747,
				"3jpg"
			},
			{
				176,
				"fbbb"
			},
			{
				272,
				"PWTV"
			},
			{
				270,
				"NWTV"
			},
			{
				842019889,
				"=ndm"
			},
			{
				360,
				"doit"
			},
			{
				478,
				"`bbb"
			},
			{
				476,
				"`bbb"
			},
			{
				460,
				"`bbb"
			},
			{
				640,
				"dbbb"
			},
			{
				540,
				"ȜWT"
			},
			{
				464,
				"`bbb"
			},
			{
				432,
				"`bbb"
			},
			{
				1752263789,
				"mxtl"
			},
			{
				1752198253,
				"mrts"
			},
			{
				1752197485,
				"?rts"
			},
			{
				1752200301,
				"qrts"
			},
			{
				16842755,
				"Cbbb"
			},
			{
				1397519220,
				"4TXT"
			},
			{
				16843011,
				"Dbbb"
			},
			{
				16,
				"@bbb"
			},
			{
				259,
				"Cbbb"
			},
			{
				1718185061,
				"aucs"
			},
			{
				1752329325,
				"mvtz"
			},
			{
				1752330349,
				"mzvm"
			}
		};
		/// <summary>
		/// 时间转换为 UTC 格式字符串
		/// </summary>
		public static string I(System.DateTime time)
		{
			string text;
			// DateTime.MinValue means "no date" and gives an empty string. ToUniversalTime treats
			// an Unspecified kind as local time.
			if (A.KYG.I(time, System.DateTime.MinValue))
			{
				System.DateTime utcTime = time.ToUniversalTime();
				text = utcTime.ToString(SVG.I(2819), System.Globalization.CultureInfo.InvariantCulture);
			}
			else
			{
				text = string.Empty;
			}
			return text;
		}
		/// <summary>
		/// 生成随机 64 位数
		/// </summary>
		public static ulong I()
		{
			// Each call seeds a new Random from a fresh Guid's hash. Two calls made close together
			// therefore do not share a seed.
			System.Guid guid = System.Guid.NewGuid();
			System.Random random = new System.Random(guid.GetHashCode());
			ulong result = 0UL;
			for (int i = 0; i < 8; i++)
			{
				// The shift moves the earlier bytes up one byte, and Next(int.MaxValue) % 256 then
				// adds a value from 0 to 255.
				result <<= 8;
				result += (ulong)(random.Next(int.MaxValue) % 256);
			}
			return result;
		}
		/// <summary>
		/// 四个字符组合为整数
		/// </summary>
		public static uint I(char first, char second, char third, char fourth)
		{
			// The first character goes in the lowest byte. For example, 'a','b','c','d' gives
			// 0x64636261. Characters above 255 spill into the next byte's bits.
			uint result = System.Convert.ToUInt32(first) | System.Convert.ToUInt32(second) << 8 | System.Convert.ToUInt32(third) << 16 | System.Convert.ToUInt32(fourth) << 24;
			return result;
		}
		/// <summary>
		/// 三或四个字符的代码转换为整数
		/// </summary>
		public static uint I(string code)
		{
			if (string.IsNullOrEmpty(code))
			{
				return 0u;
			}
			if (code.Length == 4)
			{
				return A.OVG.I(code[0], code[1], code[2], code[3]);
			}
			if (code.Length == 3)
			{
				// Three-character codes are padded with a space in the top byte, so "abc" gives
				// 0x20636261. Any length other than 3 or 4 returns 0, the same as null or empty.
				return A.OVG.I(code[0], code[1], code[2], ' ');
			}
			return 0u;
		}
		/// <summary>
		/// 比较两个字节数组是否相同
		/// </summary>
		public static bool I(byte[] first, byte[] second)
		{
			// A null on either side returns false, even when both are null.
			if (first == null || second == null)
			{
				return false;
			}
			// The lengths are compared first, so the loop never indexes past the end of second.
			if (A.GWG.I(first) != A.GWG.I(second))
			{
				return false;
			}
			for (int i = 0; i < A.GWG.I(first); i++)
			{
				if (first[i] != second[i])
				{
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// 版本号主版本是否不小于指定值
		/// </summary>
		public static bool I(string version, int major)
		{
			// The major number is the text before the first dot, or the whole string if there is
			// no dot. For example, "12.1.3" against 12 is true.
			int num = version.IndexOf('.');
			if (num < 0)
			{
				num = version.Length;
			}
			bool result;
			try
			{
				result = int.Parse(version.Substring(0, num)) >= major;
			}
			catch (System.FormatException)
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// 整数转四字符代码
		/// </summary>
		public static string I(int code)
		{
			char[] array = A.IYG.I(4);
			for (int i = 0; i < 4; i++)
			{
				// The first character comes from the highest byte, which is the opposite order to
				// the four-char packing above. For example, 0x61626364 gives "abcd". Each char is
				// always in the range 0 to 255.
				array[i] = (char)(code >> (3 - i) * 8 & 255);
			}
			return new string(array);
		}
		/// <summary>
		/// 从数据中读取四字符代码
		/// </summary>
		public static string I(byte[] data, int start, A.GTG endian)
		{
			int num = HTG.ef(data, start, endian);
			// Entries preloaded in ed win over decoding the integer. Each new integer is added to
			// ed, so later reads of it return the cached string.
			if (A.OVG.ed.ContainsKey(num))
			{
				return A.OVG.ed[num];
			}
			// ASCII decoding turns any byte above 0x7F into '?'.
			string text = System.Text.Encoding.ASCII.GetString(A.OVG.fm(num));
			A.OVG.ed.Add(num, text);
			return text;
		}
		/// <summary>
		/// 写入四字符代码
		/// </summary>
		public static void I(byte[] d, int start, string s, A.GTG endian)
		{
			byte[] array = System.Text.Encoding.ASCII.GetBytes(s);
			int num = A.OVG.I(array, 0);
			A.ITG.I(d, start, num, endian);
		}
		/// <summary>
		/// 从流中读取四字符代码
		/// </summary>
		public static string I(System.IO.BinaryReader reader)
		{
			// BinaryReader always reads the integer little-endian, so this path takes no endian
			// argument.
			int num = reader.ReadInt32();
			if (A.OVG.ed.ContainsKey(num))
			{
				return A.OVG.ed[num];
			}
			string text = System.Text.Encoding.ASCII.GetString(A.OVG.fm(num));
			A.OVG.ed.Add(num, text);
			return text;
		}
		/// <summary>
		/// 向流中写入四字符代码
		/// </summary>
		public static void I(System.IO.BinaryWriter writer, string code)
		{
			// ASCII encoding writes '?' for any non-ASCII character.
			byte[] array = System.Text.Encoding.ASCII.GetBytes(code);
			int num = A.OVG.I(array, 0);
			// BinaryWriter always writes the integer little-endian.
			writer.Write(num);
		}
		/// <summary>
		/// 整数转四字符代码
		/// </summary>
		public static string Z(uint code)
		{
			char[] array = A.IYG.I(4);
			for (int i = 0; i < 4; i++)
			{
				array[i] = (char)(code >> (3 - i) * 8 & 255u);
			}
			return new string(array);
		}
		/// <summary>
		/// 字节数组转十六进制字符串
		/// </summary>
		public static string I(byte[] data, int start, int count)
		{
			if (data == null)
			{
				throw new System.ArgumentNullException("data");
			}
			int num = A.GWG.I(data);
			// A start equal to the data length is accepted only when both are zero. That lets an
			// empty array with count 0 return an empty string.
			if (start < 0 || start >= num && start > 0)
			{
				throw new System.ArgumentOutOfRangeException("start", "参数 {0} 超出范围。应介于 0 和数据长度之间。");
			}
			int num2 = count;
			if (num2 < 0)
			{
				throw new System.ArgumentOutOfRangeException("count", SVG.I(2972));
			}
			if (start > num - num2)
			{
				throw new System.ArgumentException("start + count 必须小于数据的长度。");
			}
			if (num2 == 0)
			{
				return string.Empty;
			}
			// 715,827,882 is int.MaxValue / 3 rounded down. Because count 0 has already returned,
			// this limit only applies to non-empty requests. For example, {0x0F, 0xA0} gives
			// "0FA0".
			if (num2 > 715827882)
			{
				throw new System.ArgumentOutOfRangeException("count", "count 参数必须小于 715827883。");
			}
			int num3 = num2 * 2;
			char[] array = A.IYG.I(num3);
			int num5 = start;
			for (int num6 = 0; num6 < num3; num6 += 2)
			{
				byte b = data[num5++];
				array[num6] = A.OVG.fn(b / 16);
				array[num6 + 1] = A.OVG.fn(b % 16);
			}
			return new string(array, 0, A.JWG.I(array));
		}
		private static char fn(int digit)
		{
			// This maps 0–9 to '0'–'9' and 10–15 to 'A'–'F', so 11 gives 'B'. Values outside 0–15
			// are not checked.
			if (digit < 10)
			{
				return (char)(digit + 48);
			}
			return (char)(digit - 10 + 65);
		}
		/// <summary>
		/// 十六进制字符串转字节数组
		/// </summary>
		public static byte[] Z(string input)
		{
			// Spaces are removed first, so "0F A0" gives {0x0F, 0xA0}. Odd-length input gets a
			// trailing space so that the length halves with the last digit included. A null input
			// throws.
			input = input.Replace(" ", string.Empty);
			if (input.Length % 2 != 0)
			{
				input = A.BXG.I(input, " ");
			}
			byte[] array = A.UVG.I(input.Length / 2);
			for (int i = 0; i < A.GWG.I(array); i++)
			{
				array[i] = System.Convert.ToByte(input.Substring(i * 2, 2), 16);
			}
			return array;
		}
		/// <summary>
		/// byte转换为2位16进制
		/// </summary>
		public static string I(byte value)
		{
			// The output is always two uppercase digits, so 10 gives "0A".
			return value.ToString("X2");
		}
		/// <summary>
		/// 转换时间，UTC 秒数转c# 时间戳
		/// </summary>
		public static System.DateTime I(long seconds)
		{
			// Values above 1,000,000,000 are read as seconds since 1970; smaller non-zero values
			// are read as seconds since 2001. For example, 1,500,000,000 gives 2017-07-14
			// 02:40:00, and 86,400 gives 2001-01-02 08:00:00.
			if (seconds > 1000000000L)
			{
				return A.OVG.AB(seconds);
			}
			return A.OVG.CB(seconds);
		}
		/// <summary>
		/// 转换时间，1904 年起的秒数转c# 时间
		/// </summary>
		public static System.DateTime I(long seconds, System.DateTimeKind kind)
		{
			// Zero means "no date" and maps to DateTime.MinValue. The caller chooses the Kind of
			// the result. For example, 86,400 gives 1904-01-02 00:00:00.
			if (seconds == 0L)
			{
				return System.DateTime.MinValue;
			}
			System.DateTime dateTime = new System.DateTime(1904, 1, 1, 0, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar, kind);
			System.DateTime result;
			try
			{
				result = dateTime.AddSeconds((double)seconds);
			}
			catch (System.Exception)
			{
				result = dateTime.AddSeconds((double)seconds);
			}
			return result;
		}
		/// <summary>
		/// c#时间戳转换  UTC 秒数
		/// </summary>
		public static long Z(System.DateTime time)
		{
			// Subtract ignores Kind, and the cast truncates toward zero. For example, 1904-01-01
			// 00:01:30.9 gives 90.
			if (A.JYG.I(time, System.DateTime.MinValue))
			{
				return 0L;
			}
			System.DateTime dateTime = new System.DateTime(1904, 1, 1, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
			long result;
			try
			{
				System.TimeSpan timeSpan = time.Subtract(dateTime);
				result = (long)timeSpan.TotalSeconds;
			}
			catch (System.Exception)
			{
				result = (long)time.Subtract(dateTime).TotalSeconds;
			}
			return result;
		}
		/// <summary>
		/// 转换时间，UTC 秒数转c# (1970)
		/// </summary>
		public static System.DateTime AB(long seconds)
		{
			if (seconds == 0L)
			{
				return System.DateTime.MinValue;
			}
			// The result has Kind Unspecified. For example, 1,500,000,000 gives 2017-07-14
			// 02:40:00.
			System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
			System.DateTime result;
			try
			{
				result = dateTime.AddSeconds((double)seconds);
			}
			catch
			{
				throw;
			}
			return result;
		}
		/// <summary>
		/// c#时间戳转换  UTC 秒数(1970)
		/// </summary>
		public static long BB(System.DateTime time)
		{
			if (A.JYG.I(time, System.DateTime.MinValue))
			{
				return 0L;
			}
			// DateTime.MinValue gives 0, which round-trips with AB. Fractional seconds are
			// truncated.
			System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
			long result;
			try
			{
				System.TimeSpan timeSpan = time.Subtract(dateTime);
				result = (long)timeSpan.TotalSeconds;
			}
			catch
			{
				throw;
			}
			return result;
		}
		/// <summary>
		/// 2001 年起的秒数转换为时间
		/// </summary>
		public static System.DateTime CB(long seconds)
		{
			System.DateTime result;
			try
			{
				if (seconds == 0L)
				{
					result = System.DateTime.MinValue;
				}
				else
				{
					bool flag = seconds > 1000000000L;
					// The base is 08:00, not midnight, so every result carries that 8-hour offset
					// and has Kind Unspecified. Zero maps to DateTime.MinValue. Values above
					// 1,000,000,000 have that amount removed first, so 1,000,086,400 gives
					// 2001-01-02 08:00:00, the same as 86,400.
					System.DateTime dateTime = new System.DateTime(2001, 1, 1, 8, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
					if (flag)
					{
						seconds -= 1000000000L;
					}
					result = dateTime.AddSeconds((double)seconds);
				}
			}
			catch
			{
				throw;
			}
			return result;
		}
		/// <summary>
		/// 时间转换为 2001 年起的秒数
		/// </summary>
		public static long DB(System.DateTime time)
		{
			long result;
			try
			{
				if (A.JYG.I(time, System.DateTime.MinValue))
				{
					result = 0L;
				}
				else
				{
					// This uses the same 08:00 base as CB but never adds the 1,000,000,000 back,
					// so 2001-01-02 08:00:00 gives 86,400. DateTime.MinValue gives 0.
					System.DateTime dateTime = new System.DateTime(2001, 1, 1, 8, 0, 0, System.Globalization.CultureInfo.InvariantCulture.Calendar);
					System.TimeSpan timeSpan = time.Subtract(dateTime);
					result = (long)timeSpan.TotalSeconds;
				}
			}
			catch
			{
				throw;
			}
			return result;
		}
	}
	public interface CUG
	{
		int LB
		{
			get;
			set;
		}
		int MB
		{
			get;
			set;
		}
		int NB
		{
			get;
			set;
		}
	}
	public interface GUG
	{
		bool Read(System.IO.BinaryReader reader, long length);
		bool Write(System.IO.BinaryWriter writer);
		long AtPosition
		{
			get;
		}
		int Size
		{
			get;
		}
	}
	public interface JTG
	{
		A.GUG Block
		{
			get;
		}
	}
	public delegate void JUG(System.Object sender, A.IUG e);
	public interface YTG
	{
		bool EB(System.IO.BinaryReader reader);
		bool FB(System.IO.BinaryWriter writer);
		long GB
		{
			get;
		}
		string HB
		{
			get;
		}
		int IB
		{
			get;
		}
		int DB
		{
			get;
		}
	}
	public interface ZTG
	{
		A.AUG AB
		{
			get;
		}
		void JB(A.YTG item);
		void KB(A.YTG item);
	}
	public delegate void RUG(System.Object sender, A.QUG e);
}
namespace A
{
	/// <summary>
	/// The "as" helpers like this one return null on a type mismatch, while the cast helpers such
	/// as BWG throw InvalidCastException.
	/// </summary>
	internal sealed class AWG
	{
		internal static A.HUG I(object value)
		{
			return value as A.HUG;
		}
	}
	internal sealed class AXG
	{
		internal static bool I(string first, string second)
		{
			return first != second;
		}
	}
	internal sealed class AYG
	{
		internal static A.ArtistItem I;
	}
	internal sealed class BWG
	{
		internal static A.HUG I(object value)
		{
			return (A.HUG)value;
		}
	}
	internal sealed class BXG
	{
		internal static string I(string first, string second)
		{
			return first + second;
		}
	}
	internal sealed class BYG
	{
		internal static A.AlbumItem I;
	}
	internal sealed class CWG
	{
		internal static System.IDisposable I(object value)
		{
			return value as System.IDisposable;
		}
	}
	internal sealed class CXG
	{
		internal static string I;
	}
	internal sealed class CYG
	{
		internal static A.Playlist I(object value)
		{
			return value as A.Playlist;
		}
	}
	internal sealed class DWG
	{
		internal static A.NTG I;
	}
	internal sealed class DXG
	{
		internal static System.Xml.XmlResolver I;
	}
	internal sealed class DYG
	{
		internal static A.UTG I;
	}
	internal sealed class EWG
	{
		internal static A.NTG I(object value)
		{
			return (A.NTG)value;
		}
	}
	internal sealed class EXG
	{
		internal static System.TimeSpan I(System.DateTime first, System.DateTime second)
		{
			return first - second;
		}
	}
	internal sealed class EYG
	{
		internal static A.PlaylistItem I(object value)
		{
			return (A.PlaylistItem)value;
		}
	}
	internal sealed class FWG
	{
		internal static A.MUG I(object value)
		{
			return (A.MUG)value;
		}
	}
	internal sealed class FXG
	{
		internal static A.VTG I(object value)
		{
			return (A.VTG)value;
		}
	}
	internal sealed class FYG
	{
		internal static A.PlaylistItem I;
	}
	internal sealed class GWG
	{
		internal static int I(byte[] data)
		{
			return data.Length;
		}
	}
	internal sealed class GXG
	{
		internal static A.XTG I(object value)
		{
			return (A.XTG)value;
		}
	}
	internal sealed class GYG
	{
		internal static A.TrackItem I(object value)
		{
			return value as A.TrackItem;
		}
	}
	internal sealed class HWG
	{
		internal static byte[] I(object value)
		{
			return (byte[])value;
		}
	}
	internal sealed class HXG
	{
		internal static A.VTG I;
	}
	internal sealed class HYG
	{
		internal static string I(string first, string second, string third)
		{
			return first + second + third;
		}
	}
	internal sealed class IWG
	{
		internal static string I(object value)
		{
			return (string)value;
		}
	}
	internal sealed class IXG
	{
		internal static A.FUG I(object value)
		{
			return (A.FUG)value;
		}
	}
	internal sealed class IYG
	{
		internal static char[] I(int length)
		{
			return new char[length];
		}
	}
	internal sealed class JWG
	{
		internal static int I(char[] chars)
		{
			return chars.Length;
		}
	}
	internal sealed class JXG
	{
		internal static A.EUG I(object value)
		{
			return (A.EUG)value;
		}
	}
	/// <summary>
	/// JYG tests equality and KYG tests inequality. The date converters use them against
	/// DateTime.MinValue.
	/// </summary>
	internal sealed class JYG
	{
		internal static bool I(System.DateTime first, System.DateTime second)
		{
			return first == second;
		}
	}
	internal sealed class KWG
	{
		internal static System.Collections.Generic.Dictionary<string, object> I(object value)
		{
			return (System.Collections.Generic.Dictionary<string, object>)value;
		}
	}
	internal sealed class KXG
	{
		internal static A.BUG I;
	}
	internal sealed class KYG
	{
		internal static bool I(System.DateTime first, System.DateTime second)
		{
			return first != second;
		}
	}
	internal sealed class LWG
	{
		internal static System.Collections.Generic.List<object> I(object value)
		{
			return (System.Collections.Generic.List<object>)value;
		}
	}
	internal sealed class LXG
	{
		internal static A.YTG I(object value)
		{
			return (A.YTG)value;
		}
	}
	internal sealed class LYG
	{
		internal static System.IO.MemoryStream I;
	}
	internal sealed class MWG
	{
		internal static object[] I(int length)
		{
			return new object[length];
		}
	}
	internal sealed class MXG
	{
		internal static A.JUG I(object value)
		{
			return (A.JUG)value;
		}
	}
	internal sealed class NWG
	{
		internal static string[] I(int length)
		{
			return new string[length];
		}
	}
	internal sealed class NXG
	{
		internal static A.RUG I(object value)
		{
			return (A.RUG)value;
		}
	}
	internal sealed class OWG
	{
		internal static string I(object value)
		{
			return value as string;
		}
	}
	internal sealed class OXG
	{
		internal static A.GUG I;
	}
	internal sealed class PXG
	{
		internal static System.RuntimeTypeHandle I()
		{
			return typeof(Syromex.iTunes.HohmKind).TypeHandle;
		}
	}
	internal sealed class QXG
	{
		internal static A.MUG I(object value)
		{
			return value as A.MUG;
		}
	}
	internal sealed class RWG
	{
		internal static System.Collections.Generic.Dictionary<string, object> I(object value)
		{
			return value as System.Collections.Generic.Dictionary<string, object>;
		}
	}
	internal sealed class RXG
	{
		internal static byte[] I;
	}
	internal sealed class SWG
	{
		internal static System.Collections.IDictionary I(object value)
		{
			return (System.Collections.IDictionary)value;
		}
	}
	internal sealed class SXG
	{
		internal static System.IO.Stream I;
	}
	internal sealed class TWG
	{
		internal static System.Collections.Generic.List<object> I(object value)
		{
			return value as System.Collections.Generic.List<object>;
		}
	}
	internal sealed class TXG
	{
		internal static A.TrackItem I(object value)
		{
			return (A.TrackItem)value;
		}
	}
	internal sealed class UVG
	{
		internal static byte[] I(int length)
		{
			return new byte[length];
		}
	}
	internal sealed class UWG
	{
		internal static byte[] I(object value)
		{
			return value as byte[];
		}
	}
	internal sealed class UXG
	{
		internal static A.AlbumItem I(object value)
		{
			return (A.AlbumItem)value;
		}
	}
	internal sealed class VVG
	{
		internal static A.JTG I(object value)
		{
			return (A.JTG)value;
		}
	}
	internal sealed class VXG
	{
		internal static A.ArtistItem I(object value)
		{
			return (A.ArtistItem)value;
		}
	}
	internal sealed class WVG
	{
		internal static A.GUG I(object value)
		{
			return (A.GUG)value;
		}
	}
	internal sealed class WXG
	{
		internal static A.NUG I(object value)
		{
			return (A.NUG)value;
		}
	}
	internal sealed class XVG
	{
		internal static A.LUG I(object value)
		{
			return value as A.LUG;
		}
	}
	internal sealed class XXG
	{
		internal static A.Playlist I(object value)
		{
			return (A.Playlist)value;
		}
	}
	internal sealed class YVG
	{
		internal static A.LUG I(object value)
		{
			return (A.LUG)value;
		}
	}
	internal sealed class YXG
	{
		internal static A.Playlist I;
	}
	internal sealed class ZVG
	{
		internal static bool I(string first, string second)
		{
			return first == second;
		}
	}
	internal sealed class ZWG
	{
		internal static System.Xml.XmlNode I(object value)
		{
			return (System.Xml.XmlNode)value;
		}
	}
	internal sealed class ZXG
	{
		internal static A.TrackItem I;
	}
}
