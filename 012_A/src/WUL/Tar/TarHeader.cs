using System;
using System.Text;
using A;

namespace WUL.Tar
{
	/// <summary>
	/// This class encapsulates the Tar Entry Header used in Tar Archives.
	/// The class also holds a number of tar constants, used mostly in headers.
	/// </summary>

	public class TarHeader : System.ICloneable
	{

		/// <summary>
		/// Field widths of the 512-byte header block, in layout order. Name, mode, uid, gid, size
		/// and mtime take 100 + 8 + 8 + 8 + 12 + 12 = 148 bytes, which is why the checksum starts
		/// at ChecksumOffset 148.
		/// </summary>
		public const int NameLength = 100;
		public const int ModeLength = 8;
		public const int UserIdLength = 8;
		public const int GroupIdLength = 8;
		public const int ChecksumLength = 8;
		public const int ChecksumOffset = 148;
		public const int SizeLength = 12;
		public const int MagicLength = 6;
		public const int VersionLength = 2;
		public const int ModTimeLength = 12;
		public const int UserNameLength = 32;
		public const int GroupNameLength = 32;
		public const int DeviceLength = 8;
		public const int PrefixLength = 155;
		public const byte TypeOldNormal = (byte)0;
		public const byte TypeNormal = (byte)'0';
		public const byte TypeLink = (byte)'1';
		public const byte TypeSymLink = (byte)'2';
		public const byte TypeCharDevice = (byte)'3';
		public const byte TypeBlockDevice = (byte)'4';
		public const byte TypeDirectory = (byte)'5';
		public const byte TypeFifo = (byte)'6';
		public const byte TypeContiguous = (byte)'7';
		public const byte TypeGlobalExtendedHeader = (byte)'g';
		public const byte TypeExtendedHeader = (byte)'x';
		public const byte TypeAccessControlList = (byte)'A';
		public const byte TypeGnuDumpDir = (byte)'D';
		public const byte TypeExtendedAttributes = (byte)'E';
		public const byte TypeInode = (byte)'I';
		public const byte TypeGnuLongLink = (byte)'K';
		public const byte TypeGnuLongName = (byte)'L';
		public const byte TypeGnuMultiVolume = (byte)'M';
		public const byte TypeGnuNames = (byte)'N';
		public const byte TypeGnuSparse = (byte)'S';
		public const byte TypeGnuVolumeHeader = (byte)'V';
		/// <summary>
		/// DateTime ticks are 100 ns, so 10,000,000 ticks make one second of Unix time.
		/// </summary>
		private const long timeConversionFactor = 10000000L;

		public const string UstarMagic = "ustar ";

		public const string GnuMagic = "ustar  ";

		/// <summary>
		/// The Unix epoch. ModTime refuses anything earlier, and the conversions below count
		/// seconds from it.
		/// </summary>
		private static readonly DateTime dateTime1970 = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		internal static string defaultGroupName = "root";
		internal static string groupNameAsSet = "root";

		public string Name
		{
			get { return name; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(QCC.I(2763));
				}
				name = value;
			}
		}
		private string name;

		public int Mode
		{
			get { return mode; }
			set { mode = value; }
		}
		private int mode;

		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}
		private int userId;

		public int GroupId
		{
			get { return groupId; }
			set { groupId = value; }
		}
		private int groupId;

		public long Size
		{
			get { return size; }
			set
			{
				// Negative sizes are rejected. Zero is allowed, and it is what the constructor
				// sets.
				if (value < 0)
				{
					throw new ArgumentOutOfRangeException(QCC.I(2763), QCC.I(2774));
				}
				size = value;
			}
		}
		private long size;

		public DateTime ModTime
		{
			get { return modTime; }
			set
			{
				if (value < dateTime1970)
				{
					throw new ArgumentOutOfRangeException(QCC.I(2763), QCC.I(2823));
				}
				// Milliseconds are dropped because the header stores whole seconds. A value set
				// here then compares equal to the one parsed back from a written header.
				modTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
			}
		}
		private DateTime modTime;

		public int Checksum
		{
			get { return checksum; }
		}
		private int checksum;

		public bool IsChecksumValid
		{
			get { return isChecksumValid; }
		}
		private bool isChecksumValid;

		public byte TypeFlag
		{
			get { return typeFlag; }
			set { typeFlag = value; }
		}
		private byte typeFlag;

		public string LinkName
		{
			get { return linkName; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(QCC.I(2763));
				}
				linkName = value;
			}
		}
		private string linkName;
		public string Magic
		{
			get { return magic; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(QCC.I(2763));
				}
				magic = value;
			}
		}
		private string magic;
		public string Version
		{
			get { return version; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException(QCC.I(2763));
				}
				version = value;
			}
		}
		private string version;

		public string UserName
		{
			get { return userName; }
			set
			{
				// Longer names are cut to the 32-character field width. A null value falls back to
				// the current Windows user name, cut the same way.
				if (value != null)
				{
					userName = value.Substring(0, Math.Min(UserNameLength, value.Length));
				}
				else
				{
					string currentUser = Environment.UserName;
					if (currentUser.Length > UserNameLength)
					{
						currentUser = currentUser.Substring(0, UserNameLength);
					}
					userName = currentUser;
				}
			}
		}
		private string userName;

		public string GroupName
		{
			get { return groupName; }
			set
			{
				if (value == null)
				{
					// A null group name becomes "root". Unlike UserName it is not cut here;
					// GetNameBytes limits it to 31 characters when writing.
					groupName = "root";
				}
				else
				{
					groupName = value;
				}
			}
		}
		private string groupName;

		public int DevMajor
		{
			get { return devMajor; }
			set { devMajor = value; }
		}
		private int devMajor;
		public int DevMinor
		{
			get { return devMinor; }
			set { devMinor = value; }
		}
		private int devMinor;

		/// <summary>
		/// Process-wide defaults shared by every TarHeader, and the "AsSet" copies feed new
		/// instances. userNameAsSet starts null, so until SetValueDefaults is called, new headers
		/// take the current user name.
		/// </summary>
		internal static int defaultUserId;
		internal static int defaultGroupId;
		internal static string defaultUser;
		internal static int userIdAsSet;
		internal static int groupIdAsSet;
		internal static string userNameAsSet;

		/// <summary>
		/// Initialise an instance of this class.
		/// </summary>

		public TarHeader()
		{
			Magic = QCC.I(2989);
			Version = QCC.I(3002);
			Name = string.Empty;
			LinkName = string.Empty;

			// Each new header picks up the static defaults as they are at this moment.
			UserId = userIdAsSet;
			GroupId = groupIdAsSet;
			UserName = userNameAsSet;
			GroupName = groupNameAsSet;

			Size = 0;
		}

		/// <summary>
		/// Shallow copy that includes Checksum and IsChecksumValid, so a clone of a parsed header
		/// keeps its validity state.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		[Obsolete("Use the Name property instead", true)]
		public string GetName()
		{
			return name;
		}

		public void ParseBuffer(byte[] header)
		{
			if (header == null)
			{
				throw new ArgumentNullException("header");
			}
			// Fields must be read in exact layout order; each step advances offset by that field's
			// width.
			int offset = 0;

			name = TarHeader.ParseName(header, offset, TarHeader.NameLength).ToString();

			offset += TarHeader.NameLength;
			mode = (int)TarHeader.ParseOctal(header, offset, TarHeader.ModeLength);
			offset += TarHeader.ModeLength;
			// From here values go through the property setters. A negative size, or a modification
			// time before 1970, therefore throws ArgumentOutOfRangeException.
			UserId = (int)TarHeader.ParseOctal(header, offset, TarHeader.UserIdLength);
			offset += TarHeader.UserIdLength;
			GroupId = (int)TarHeader.ParseOctal(header, offset, TarHeader.GroupIdLength);
			offset += TarHeader.GroupIdLength;
			Size = TarHeader.ParseOctal(header, offset, TarHeader.SizeLength);
			offset += TarHeader.SizeLength;
			ModTime = TarHeader.GetDateTimeFromCTime(TarHeader.ParseOctal(header, offset, TarHeader.ModTimeLength));
			offset += TarHeader.ModTimeLength;
			checksum = (int)TarHeader.ParseOctal(header, offset, TarHeader.ChecksumLength);
			offset += TarHeader.ChecksumLength;
			// The type flag is the single byte at offset 156 (148 + 8).
			TypeFlag = header[offset++];
			LinkName = TarHeader.ParseName(header, offset, TarHeader.NameLength).ToString();
			offset += TarHeader.NameLength;
			// Magic sits at 257, version at 263, user name at 265, group name at 297, and the
			// device numbers at 329 and 337.
			Magic = TarHeader.ParseName(header, offset, TarHeader.MagicLength).ToString();
			offset += TarHeader.MagicLength;
			Version = TarHeader.ParseName(header, offset, TarHeader.VersionLength).ToString();
			offset += TarHeader.VersionLength;
			UserName = TarHeader.ParseName(header, offset, TarHeader.UserNameLength).ToString();
			offset += TarHeader.UserNameLength;
			GroupName = TarHeader.ParseName(header, offset, TarHeader.GroupNameLength).ToString();
			offset += TarHeader.GroupNameLength;
			DevMajor = (int)TarHeader.ParseOctal(header, offset, TarHeader.DeviceLength);
			offset += TarHeader.DeviceLength;
			DevMinor = (int)TarHeader.ParseOctal(header, offset, TarHeader.DeviceLength);
			offset += TarHeader.DeviceLength;

			// The ustar prefix starts at 345 and runs 155 bytes, ending at 500. A non-empty prefix
			// is joined to the name with '/', e.g. "usr/share" + "doc.txt" gives
			// "usr/share/doc.txt".
			string prefix = TarHeader.ParseName(header, offset, TarHeader.PrefixLength).ToString().Trim();

			if (!string.IsNullOrEmpty(prefix))
			{
				name = prefix + '/' + name;
			}
			// The stored value is compared with a sum that counts the checksum field as eight
			// spaces, the way the writer summed it. A mismatch only clears IsChecksumValid;
			// callers decide whether to reject the header.
			isChecksumValid = Checksum == TarHeader.MakeCheckSum(header);
		}

		public void WriteHeader(byte[] outBuffer)
		{
			if (outBuffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			int offset = 0;

			offset = TarHeader.GetNameBytes(Name, outBuffer, offset, NameLength);

			offset = TarHeader.GetOctalBytes(mode, outBuffer, offset, ModeLength);
			offset = TarHeader.GetOctalBytes(UserId, outBuffer, offset, UserIdLength);
			offset = TarHeader.GetOctalBytes(GroupId, outBuffer, offset, GroupIdLength);
			long sizeVal = Size;
			offset = TarHeader.GetLongOctalBytes(sizeVal, outBuffer, offset, SizeLength);
			offset = TarHeader.GetLongOctalBytes(TarHeader.GetCTime(ModTime), outBuffer, offset, ModTimeLength);
			// Remember where the checksum goes, because it is filled in last.
			int csOffset = offset;
			// The field holds spaces while the sum is taken, matching the rule MakeCheckSum
			// applies when reading.
			for (int i = 0; i < ChecksumLength; ++i)
			{
				outBuffer[offset++] = (byte)' ';
			}
			outBuffer[offset++] = TypeFlag;
			offset = TarHeader.GetNameBytes(LinkName, outBuffer, offset, NameLength);
			// Magic is copied without a terminating NUL, so a six-character value fills its field
			// exactly.
			offset = TarHeader.GetAsciiBytes(Magic, 0, outBuffer, offset, MagicLength);
			offset = TarHeader.GetNameBytes(Version, outBuffer, offset, VersionLength);
			offset = TarHeader.GetNameBytes(UserName, outBuffer, offset, UserNameLength);
			offset = TarHeader.GetNameBytes(GroupName, outBuffer, offset, GroupNameLength);

			// Device numbers are written only for character and block devices. For other types,
			// those bytes and the prefix are zeroed by the loop below.
			if (TypeFlag == TypeCharDevice || TypeFlag == TypeBlockDevice)
			{
				offset = TarHeader.GetOctalBytes(DevMajor, outBuffer, offset, DeviceLength);
				offset = TarHeader.GetOctalBytes(DevMinor, outBuffer, offset, DeviceLength);
			}

			// Zero the rest of the block. The checksum covers the whole buffer, so outBuffer must
			// be exactly one 512-byte header block for a reader's sum to match.
			while (offset < outBuffer.Length)
			{
				outBuffer[offset++] = 0;
			}
			checksum = TarHeader.ComputeCheckSum(outBuffer);
			// Written as six octal digits and a NUL in the first seven bytes; the eighth keeps the
			// space from above. The largest possible sum, 512 × 255 = 130560, fits in six octal
			// digits.
			TarHeader.GetChecksumOctalBytes(checksum, outBuffer, csOffset, ChecksumLength);
			isChecksumValid = true;
		}

		/// <summary>
		/// Only Name is hashed. Headers equal under Equals always share a name, so the hash stays
		/// consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public override bool Equals(System.Object obj)
		{
			TarHeader localObj = obj as TarHeader;
			if (localObj != null)
			{
				// Every field is compared, including Checksum and IsChecksumValid. A header never
				// written or parsed (checksum 0, not valid) therefore differs from one that has
				// been.
				return
					name.Equals(localObj.name) &&
					mode == localObj.mode &&
					UserId == localObj.UserId &&
					GroupId == localObj.GroupId &&
					Size == localObj.Size &&
					ModTime.Equals(localObj.ModTime) &&
					Checksum == localObj.Checksum &&
					IsChecksumValid == localObj.IsChecksumValid &&
					LinkName.Equals(localObj.LinkName) &&
					Magic.Equals(localObj.Magic) &&
					Version.Equals(localObj.Version) &&
					UserName.Equals(localObj.UserName) &&
					GroupName.Equals(localObj.GroupName) &&
					DevMajor == localObj.DevMajor &&
					DevMinor == localObj.DevMinor;
			}
			return false;
		}

		internal static void SetValueDefaults(int userId, string userName, int groupId, string groupName)
		{
			// Sets both the defaults and the working copies; RestoreSetValues later copies the
			// defaults back.
			userIdAsSet = defaultUserId = userId;
			userNameAsSet = defaultUser = userName;
			groupIdAsSet = defaultGroupId = groupId;
			groupNameAsSet = defaultGroupName = groupName;
		}

		internal static void RestoreSetValues()
		{
			userIdAsSet = defaultUserId;
			userNameAsSet = defaultUser;
			groupIdAsSet = defaultGroupId;
			groupNameAsSet = defaultGroupName;
		}

		/// <summary>
		/// Parse an octal string from a header buffer.
		/// </summary>
		///
		/// <param name="header">The header buffer from which to parse.</param>
		/// <param name="offset">The offset into the buffer from which to parse.</param>
		/// <param name="length">The number of header bytes to parse.</param>
		///
		/// <returns>The long equivalent of the octal string.</returns>

		public static long ParseOctal(byte[] header, int offset, int length)
		{
			if (header == null)
			{
				throw new NullReferenceException("buffer");
			}

			// Leading spaces and '0' bytes are skipped. Parsing stops at a NUL, or at a space
			// after the first digit. Example: "0000644\0" gives 420 and "   12 " gives 10; an
			// all-blank or all-zero field gives 0.
			long result = 0;
			bool stillPadding = true;

			int end = offset + length;
			for (int i = offset; i < end; ++i)
			{
				if (header[i] == 0)
				{
					break;
				}

				if (header[i] == (byte)' ' || header[i] == (byte)'0')
				{
					if (stillPadding == true)
					{
						continue;
					}

					if (header[i] == (byte)' ')
					{
						break;
					}
				}

				stillPadding = false;
				result = (result << 3) + (header[i] - '0');
			}

			return result;
		}

		/// <summary>
		/// Parse an entry name from a header buffer.
		/// </summary>
		///
		/// <param name="header">The header buffer from which to parse.</param>
		/// <param name="offset">The offset into the buffer from which to parse.</param>
		/// <param name="length">The number of header bytes to parse.</param>
		///
		/// <returns>The name parsed.</returns>

		public static StringBuilder ParseName(byte[] header, int offset, int length)
		{
			if (header == null)
			{
				throw new ArgumentNullException("buffer");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset", QCC.I(2774));
			}

			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", QCC.I(2774));
			}

			if (offset + length > header.Length)
			{
				throw new ArgumentException(QCC.I(2939), "length");
			}

			// Each byte becomes one char, with values 0–255 mapping directly. Reading stops at the
			// first NUL, or after length bytes if there is none.
			StringBuilder result = new StringBuilder(length);

			for (int i = offset; i < offset + length; ++i)
			{
				if (header[i] == 0)
				{
					break;
				}

				result.Append((char)header[i]);
			}

			return result;
		}

		/// <summary>
		/// Add an entry name to a header buffer.
		/// </summary>
		///
		/// <param name="name">The name to add</param>
		/// <param name="nameOffset">The offset of the first character</param>
		/// <param name="buffer">The buffer to add to</param>
		/// <param name="bufferOffset">The offset in the buffer from which to start</param>
		/// <param name="length">The number of header bytes to use</param>
		///
		/// <returns>The index of the first byte after the name added.</returns>

		public static int GetNameBytes(StringBuilder name, int nameOffset, byte[] buffer, int bufferOffset, int length)
		{
			if (name == null)
			{
				throw new ArgumentNullException("sbuilder");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			return TarHeader.GetNameBytes(name.ToString(), nameOffset, buffer, bufferOffset, length);
		}

		/// <summary>
		/// Add an entry name to a header buffer.
		/// </summary>
		///
		/// <param name="name">The name to add</param>
		/// <param name="nameOffset">The offset of the first character</param>
		/// <param name="buffer">The buffer to add to</param>
		/// <param name="bufferOffset">The offset in the buffer from which to start</param>
		/// <param name="length">The number of header bytes to use</param>
		///
		/// <returns>The index of the first byte after the name added.</returns>

		public static int GetNameBytes(string name, int nameOffset, byte[] buffer, int bufferOffset, int length)
		{
			if (name == null)
			{
				throw new ArgumentNullException("str");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			int i = 0;
			// At most length - 1 characters are copied, so the field always ends with at least one
			// NUL. A 150-character name in a 100-byte field keeps its first 99. Characters above
			// 255 lose their high bits in the byte cast.
			while (i < length - 1 && nameOffset + i < name.Length)
			{
				buffer[bufferOffset + i] = (byte)name[nameOffset + i];
				++i;
			}
			// The remaining bytes are zeroed so no stale buffer content survives.
			for (; i < length; ++i)
			{
				buffer[bufferOffset + i] = 0;
			}
			return bufferOffset + length;
		}

		/// <summary>
		/// Add an entry name to a header buffer.
		/// </summary>
		///
		/// <param name="name">The name to add</param>
		/// <param name="buffer">The buffer to add to</param>
		/// <param name="offset">The offset in the buffer from which to start</param>
		/// <param name="length">The number of header bytes to use</param>
		///
		/// <returns>The index of the first byte after the name added.</returns>

		public static int GetNameBytes(StringBuilder name, byte[] buffer, int offset, int length)
		{
			if (name == null)
			{
				throw new ArgumentNullException("sbuilder");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			return TarHeader.GetNameBytes(name.ToString(), 0, buffer, offset, length);
		}

		/// <summary>
		/// Add an entry name to a header buffer.
		/// </summary>
		///
		/// <param name="name">The name to add</param>
		/// <param name="buffer">The buffer to add to</param>
		/// <param name="offset">The offset in the buffer from which to start</param>
		/// <param name="length">The number of header bytes to use</param>
		///
		/// <returns>The index of the first byte after the name added.</returns>

		public static int GetNameBytes(string name, byte[] buffer, int offset, int length)
		{
			if (name == null)
			{
				throw new ArgumentNullException("str");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			return TarHeader.GetNameBytes(name, 0, buffer, offset, length);
		}

		/// <summary>
		/// Add a string to a buffer as a collection of ascii bytes.
		/// </summary>
		///
		/// <param name="toAdd">The string to add</param>
		/// <param name="nameOffset">The offset of the first character</param>
		/// <param name="buffer">The buffer to add to</param>
		/// <param name="bufferOffset">The offset in the buffer from which to start</param>
		/// <param name="length">The number of header bytes to use</param>
		///
		/// <returns>The index of the first byte after the string added.</returns>

		public static int GetAsciiBytes(string toAdd, int nameOffset, byte[] buffer, int bufferOffset, int length)
		{
			if (toAdd == null)
			{
				throw new System.ArgumentNullException("str");
			}

			if (buffer == null)
			{
				throw new System.ArgumentNullException("outbuf");
			}

			int i = 0;
			// Unlike GetNameBytes, this may fill all length bytes. It writes no NUL and leaves
			// bytes past the string untouched.
			while (i < length && nameOffset + i < toAdd.Length)
			{
				buffer[bufferOffset + i] = (byte)toAdd[nameOffset + i];
				++i;
			}
			// Always advances by the full field width, however many characters were copied.
			return bufferOffset + length;
		}

		/// <summary>
		/// This method's intent is to copy a long value in Octal into a buffer,
		/// NOT necessarily in C-string format
		/// </summary>
		///
		/// <param name="value"></param>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		///
		/// <returns></returns>

		public static int GetOctalBytes(long value, byte[] buffer, int offset, int length)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException("outbuf");
			}

			// Digits are right-aligned and zero-padded on the left, with a NUL in the last byte.
			// Example: 420 in 8 bytes gives "0000644\0".
			int index = length - 1;
			buffer[offset + index] = 0;
			--index;

			if (value > 0)
			{
				// When the value needs more than length - 1 digits, the high digits are dropped. A
				// 12-byte size field holds 11 digits, up to 8,589,934,591.
				for (long val = value; index >= 0 && val > 0; val >>= 3, --index)
				{
					buffer[offset + index] = (byte)('0' + (byte)(val & 7));
				}
			}

			// Zero and negative values come out as all '0' digits.
			for (; index >= 0; index--)
			{
				buffer[offset + index] = (byte)'0';
			}

			return offset + length;
		}

		/// <summary>
		/// Add an entry's header information to a header buffer.
		/// </summary>
		///
		/// <param name="value">The size to add.</param>
		/// <param name="buffer">The buffer to add to.</param>
		/// <param name="offset">The offset into the buffer from which to start.</param>
		/// <param name="length">The number of header bytes to add.</param>
		///
		/// <returns>The index of the next free byte in the buffer.</returns>

		public static int GetLongOctalBytes(long value, byte[] buffer, int offset, int length)
		{
			return TarHeader.GetOctalBytes(value, buffer, offset, length);
		}

		/// <summary>
		///   Writes an octal value into a 7 byte buffer
		/// followed by NUL
		/// </summary>
		///
		/// <param name="value"></param>
		/// <param name="buffer"></param>
		/// <param name="offset"></param>
		/// <param name="length"></param>
		///
		/// <returns></returns>

		private static int GetChecksumOctalBytes(long value, byte[] buffer, int offset, int length)
		{
			// Gives six digits plus a NUL in an 8-byte field. The last byte is not touched, so it
			// keeps whatever the caller put there.
			TarHeader.GetOctalBytes(value, buffer, offset, length - 1);
			return offset + length;
		}

		/// <summary>
		/// Compute the checksum of a buffer
		/// </summary>
		///
		/// <param name="buffer"></param>
		///
		/// <returns></returns>

		private static int ComputeCheckSum(byte[] buffer)
		{
			// A plain unsigned sum of every byte in the buffer, so the result depends on the
			// buffer's length.
			int checkSum = 0;
			int idx = 0;
			while (idx < buffer.Length)
			{
				checkSum += buffer[idx];
				++idx;
			}

			return checkSum;
		}

		/// <summary>
		/// Make a checksum for a header block, counting the checksum field as blanks.
		/// </summary>
		///
		/// <param name="buffer"></param>
		///
		/// <returns></returns>

		private static int MakeCheckSum(byte[] buffer)
		{
			int checkSum = 0;
			int idx;
			for (idx = 0; idx < ChecksumOffset; idx++)
			{
				checkSum += buffer[idx];
			}

			// The eight checksum bytes count as spaces (8 × 32 = 256) whatever they hold, so the
			// stored digits never feed into their own sum.
			for (idx = 0; idx < ChecksumLength; ++idx)
			{
				checkSum += (byte)' ';
			}

			for (idx = ChecksumOffset + ChecksumLength; idx < buffer.Length; ++idx)
			{
				checkSum += buffer[idx];
			}

			return checkSum;
		}

		/// <summary>
		/// Convert DateTime object to seconds since Jan 1, 1970
		/// NOTE: This method only converts the date up to seconds
		/// i.e. milliseconds are not converted.
		/// </summary>
		///
		/// <param name="dateTime"></param>
		///
		/// <returns></returns>

		private static int GetCTime(DateTime dateTime)
		{
			// Integer division drops sub-second ticks, e.g. 1.9 seconds after the epoch gives 1.
			return (int)((dateTime.Ticks - dateTime1970.Ticks) / timeConversionFactor);
		}

		/// <summary>
		/// Convert seconds since Jan 1, 1970 to DateTime object.
		/// </summary>
		///
		/// <param name="ticks"></param>
		///
		/// <returns></returns>

		private static DateTime GetDateTimeFromCTime(long ticks)
		{
			DateTime result;
			try
			{
				result = new DateTime((dateTime1970.Ticks + (ticks * timeConversionFactor)));
			}
			catch (ArgumentOutOfRangeException)
			{
				// Values outside the DateTime range fall back to the epoch instead of throwing.
				result = dateTime1970;
			}

			return result;
		}

	}
}
