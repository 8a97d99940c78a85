using System;
using System.IO;
using A;

namespace WUL.Tar
{
	/// <summary>
	/// The TarOutputStream writes a UNIX tar archive as an OutputStream.
	/// Methods are provided to put entries, and then write their contents
	/// by writing to this stream using write().
	/// </summary>

	public class TarOutputStream : Stream
	{
		#region Instance Variables

		/// <summary>
		/// Counts bytes already handed to tarBuffer. Bytes still waiting in assemblyBuffer are not
		/// included.
		/// </summary>
		private long currBytes; 		//  current number of bytes written

		private int assemblyBufferLength;				//  current index into the output buffer

		private bool isClosed;

		/// <summary>
		/// Size for the current entry.
		/// </summary>

		protected long currSize;

		/// <summary>
		/// Single block working buffer
		/// </summary>

		protected byte[] blockBuffer;

		/// <summary>
		/// Buffer assembling partial blocks
		/// before they are written.
		/// </summary>

		protected byte[] assemblyBuffer;

		/// <summary>
		/// Record based I/O, writes and reads from/to a buffer.
		/// </summary>

		protected SWB tarBuffer;

		protected Stream outputStream;

		#endregion Instance Variables

		/// <summary>
		/// Construct a TarOutputStream using default settings.
		/// </summary>
		///
		/// <param name="outputStream"></param>

		public TarOutputStream(Stream outputStream)
			: this(outputStream, 20)
		{
		}

		/// <summary>
		/// Construct a TarOutputStream using the given block factor.
		/// </summary>
		///
		/// <param name="outputStream"></param>
		/// <param name="blockFactor"></param>

		public TarOutputStream(Stream outputStream, int blockFactor)
		{
			if (outputStream == null)
			{
				throw new ArgumentNullException("fileOut");
			}

			this.outputStream = outputStream;
			tarBuffer = SWB.CreateOutputTarBuffer(outputStream, blockFactor);
			// Both buffers are one 512-byte tar block, and Write and CloseEntry rely on that size.
			assemblyBuffer = new byte[512];
			blockBuffer = new byte[512];
		}

		#region Stream Overrides

		/// <summary>
		/// Gets a value indicating whether the current stream supports reading.  This will match the underlying streams capability.
		/// </summary>

		public override bool CanRead
		{
			get { return outputStream.CanRead; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports seeking.  This will match the underlying streams capability, but may have restrictions due to tar file format.
		/// </summary>

		public override bool CanSeek
		{
			get { return outputStream.CanSeek; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports writing.  This will match the underlying streams capability.
		/// </summary>

		public override bool CanWrite
		{
			get { return outputStream.CanWrite; }
		}

		/// <summary>
		/// Gets the length in bytes of the stream.
		/// </summary>

		public override long Length
		{
			get { return outputStream.Length; }
		}

		/// <summary>
		/// Gets or sets the position within the current stream.
		/// </summary>

		public override long Position
		{
			get
			{
				return outputStream.Position;
			}
			set
			{
				outputStream.Position = value;
			}
		}

		/// <summary>
		/// Set the streams position.  This will apply to the underlying stream provided the tar file format allows access.
		/// </summary>
		///
		/// <param name="offset">The offset relative to <paramref name="origin"/> to set the position of.</param>
		/// <param name="origin">The <see cref="SeekOrigin"/> to seek from.</param>
		///
		/// <returns>The new position in the stream.</returns>

		public override long Seek(long offset, SeekOrigin origin)
		{
			return outputStream.Seek(offset, origin);
		}

		/// <summary>
		/// Set the length of the underlying stream.
		/// </summary>
		///
		/// <param name="value">The new length value for the stream.</param>

		public override void SetLength(long value)
		{
			outputStream.SetLength(value);
		}

		/// <summary>
		/// Reads a byte from the underlying stream.
		/// </summary>

		public override int ReadByte()
		{
			return outputStream.ReadByte();
		}

		/// <summary>
		/// Reads bytes from the underlying stream.
		/// </summary>

		public override int Read(byte[] buffer, int offset, int count)
		{
			return outputStream.Read(buffer, offset, count);
		}

		/// <summary>
		/// Flushes the base stream.
		/// </summary>

		public override void Flush()
		{
			outputStream.Flush();
		}

		public void Finish()
		{
			// A partly written entry is flushed before the end-of-archive block, so its data comes
			// first.
			if (IsEntryOpen == true)
			{
				CloseEntry();
			}
			// One all-zero block marks the end of the archive.
			WriteEofBlock();
		}

		/// <summary>
		/// Ends the TAR archive and closes the underlying for write streams.
		/// </summary>
		/// <remarks> An application can continue to use read streams, but no more tar entries can be appended.</remarks>

		public override void Close()
		{
			// isClosed makes repeated Close calls do nothing, so the end block is written only
			// once.
			if (isClosed == false)
			{
				isClosed = true;
				Finish();
				tarBuffer.Close();
			}
		}

		#endregion Stream Overrides

		/// <summary>
		/// Get the record size being used by this stream's TarBuffer.
		/// </summary>
		///
		/// <value>The TarBuffer record size.</value>

		public int RecordSize
		{
			get
			{
				return tarBuffer.RecordSize;
			}
		}

		/// <summary>
		/// Get the record size being used by this stream's TarBuffer.
		/// </summary>
		///
		/// <returns>The TarBuffer record size.</returns>

		[Obsolete("Use RecordSize property instead")]
		public int GetRecordSize()
		{
			return tarBuffer.RecordSize;
		}

		/// <summary>
		/// Returns true if the current entry has not been completely written yet.
		/// </summary>

		bool IsEntryOpen
		{
			get
			{
				// Bytes held in assemblyBuffer are not counted yet, so an entry with a pending
				// partial block still reads as open.
				return currBytes < currSize;
			}
		}

		/// <summary>
		/// Put an entry on the output stream. This writes the entry's
		/// header and positions the output stream for writing
		/// the contents of the entry. Once this method is called, the
		/// stream is ready for calls to write() to write the entry's
		/// contents. Once the contents are written, closeEntry()
		/// <B>MUST</B> be called to ensure that all buffered data
		/// is completely written to the output stream.
		/// </summary>
		///
		/// <param name="entry">
		/// The TarEntry to be written to the archive.
		/// </param>
		///
		/// <exception cref="ArgumentNullException">
		/// entry is null
		/// </exception>
		///
		/// <exception cref="IOException">
		/// An i/o error occured.
		/// </exception>

		public void PutNextEntry(TWB entry)
		{
			if (entry == null)
			{
				throw new ArgumentNullException("entry");
			}

			// A name of 100 or more characters does not fit the 100-byte field, which must keep
			// room for a NUL. Such a name is sent first as a GNU long-name pseudo-entry whose size
			// is the name length.
			if (entry.TarHeader.Name.Length >= TarHeader.NameLength)
			{
				TarHeader header = new TarHeader();

				header.TypeFlag = TarHeader.TypeGnuLongName;
				header.Name = header.Name + QCC.I(3565);
				header.UserId = 0;
				header.GroupId = 0;
				header.GroupName = string.Empty;
				header.UserName = string.Empty;
				header.LinkName = string.Empty;
				header.Size = (long)entry.TarHeader.Name.Length;

				header.WriteHeader(blockBuffer);
				tarBuffer.WriteBlock(blockBuffer);

				int offset = 0;

				// The name follows in 512-byte blocks, each cleared first so the last one is
				// zero-padded. Example: a 600-character name takes two blocks, copied from offsets
				// 0 and 512.
				while (offset < entry.TarHeader.Name.Length)
				{
					Array.Clear(blockBuffer, 0, blockBuffer.Length);
					TarHeader.GetAsciiBytes(entry.TarHeader.Name, offset, blockBuffer, 0, 512);

					offset += 512;
					tarBuffer.WriteBlock(blockBuffer);
				}
			}

			entry.WriteEntryHeader(blockBuffer);
			tarBuffer.WriteBlock(blockBuffer);

			currBytes = 0;

			currSize = (!entry.IsDirectory ? entry.Size : 0);
		}

		/// <summary>
		/// Close an entry. This method MUST be called for all file
		/// entries that contain data. The reason is that we must
		/// buffer data written to the stream in order to satisfy
		/// the buffer's record based writes. Thus, there may be
		/// data fragments still being assembled that must be written
		/// to the output stream before this entry is closed and the
		/// next entry written.
		/// </summary>

		public void CloseEntry()
		{
			if (assemblyBufferLength > 0)
			{
				// The partial block is padded with zeros to a full block before writing. currBytes
				// grows only by the real bytes.
				System.Array.Clear(assemblyBuffer, assemblyBufferLength, assemblyBuffer.Length - assemblyBufferLength);
				tarBuffer.WriteBlock(assemblyBuffer);
				currBytes += assemblyBufferLength;
				assemblyBufferLength = 0;
			}

			// Writing fewer bytes than the declared size is an error. The padded block has already
			// been written by the time this throws.
			if (currBytes < currSize)
			{
				string errorText = string.Format(QCC.I(3592), currBytes, currSize);
				throw new WUL.Tar.TarException(errorText);
			}
		}

		/// <summary>
		/// Writes a byte to the current tar archive entry.
		/// This method simply calls Write(byte[], int, int).
		/// </summary>
		///
		/// <param name="value">
		/// The byte to be written.
		/// </param>

		public override void WriteByte(byte value)
		{
			this.Write(new byte[] { value }, 0, 1);
		}

		/// <summary>
		/// Writes bytes to the current tar archive entry. This method
		/// is aware of the current entry and will throw an exception if
		/// you attempt to write bytes past the length specified for the
		/// current entry. The method is also (painfully) aware of the
		/// record buffering required by TarBuffer, and manages buffers
		/// that are not a multiple of RECORDsIZE in length, including
		/// assembling records from small buffers.
		/// </summary>
		///
		/// <param name="buffer">
		/// The buffer to write to the archive.
		/// </param>
		///
		/// <param name="offset">
		/// The offset in the buffer from which to get bytes.
		/// </param>
		///
		/// <param name="count">
		/// The number of bytes to write.
		/// </param>

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}

			if (offset < 0)
			{
				throw new ArgumentOutOfRangeException("offset", QCC.I(3756));
			}

			if (buffer.Length - offset < count)
			{
				throw new ArgumentException(QCC.I(3793));
			}

			if (count < 0)
			{
				throw new ArgumentOutOfRangeException("count", QCC.I(3756));
			}

			if (currBytes + assemblyBufferLength + count > currSize)
			{
				string errorText = string.Format(QCC.I(3883), count, currSize);
				throw new ArgumentOutOfRangeException("count", errorText);
			}

			// Pending bytes are handled first. If they and the new data reach 512, one block is
			// completed and written; otherwise the new data is only appended. Example: 300 pending
			// and 300 new bytes fill a block with 212 of the new ones, leaving 88 for the loop
			// below.
			if (assemblyBufferLength > 0)
			{
				if (assemblyBufferLength + count >= blockBuffer.Length)
				{
					int bufferSpace = blockBuffer.Length - assemblyBufferLength;
					Array.Copy(assemblyBuffer, 0, blockBuffer, 0, assemblyBufferLength);
					Array.Copy(buffer, offset, blockBuffer, assemblyBufferLength, bufferSpace);
					tarBuffer.WriteBlock(blockBuffer);

					currBytes += blockBuffer.Length;
					offset += bufferSpace;
					count -= bufferSpace;
					assemblyBufferLength = 0;
				}
				else
				{
					Array.Copy(buffer, offset, assemblyBuffer, assemblyBufferLength, count);
					offset += count;
					assemblyBufferLength += count;
					count -= count; // Write will terminate.
				}
			}

			while (count > 0)
			{
				// A tail shorter than a block waits in assemblyBuffer until more data arrives or
				// CloseEntry pads it.
				if (count < blockBuffer.Length)
				{
					Array.Copy(buffer, offset, assemblyBuffer, assemblyBufferLength, count);
					assemblyBufferLength += count;
					break;
				}

				// Whole blocks go straight from the caller's array at offset, without being copied
				// into blockBuffer.
				tarBuffer.WriteBlock(buffer, offset);

				int numBytes = blockBuffer.Length;
				currBytes += numBytes;

				count -= numBytes;
				offset += numBytes;
			}
		}

		/// <summary>
		/// Write an EOF (end of archive) block to the tar archive.
		/// </summary>

		void WriteEofBlock()
		{
			// blockBuffer is reused, so it is cleared to produce the all-zero end block.
			Array.Clear(blockBuffer, 0, blockBuffer.Length);
			tarBuffer.WriteBlock(blockBuffer);
		}
	}
}
