using System;
using System.IO;
using A;

namespace WUL.Tar
{
	/// <summary>
	/// The TarInputStream reads a UNIX tar archive as an InputStream.
	/// Methods are provided to position at each successive entry in
	/// the archive, and the read each entry as a normal input stream
	/// using read().
	/// </summary>

	public class TarInputStream : Stream
	{
		#region Public Delegates

		/// <summary>
		/// Lets callers decide how entry objects are built. When no factory is set, GetNextEntry
		/// builds them straight from the header bytes and can apply a GNU long name.
		/// </summary>
		public interface IEntryFactory
		{
			TWB CreateEntry(string name);
			TWB CreateEntryFromFile(string fileName);
			TWB CreateEntry(byte[] headerBuffer);
		}

		public class EntryFactoryAdapter : IEntryFactory
		{
			/// <summary>
			/// Initialise an instance of this class.
			/// </summary>

			public EntryFactoryAdapter()
			{
			}

			public TWB CreateEntry(string name)
			{
				return TWB.CreateTarEntry(name);
			}

			public TWB CreateEntryFromFile(string fileName)
			{
				return TWB.Z(fileName);
			}

			public TWB CreateEntry(byte[] headerBuffer)
			{
				return new TWB(headerBuffer);
			}
		}

		#endregion Public Delegates

		#region Instance Variables

		/// <summary>
		/// Flag set when last block has been read
		/// </summary>

		protected bool hasHitEof;

		/// <summary>
		/// Size of this entry.
		/// </summary>

		protected long entrySize;

		/// <summary>
		/// How far into the entry the stream is at.
		/// </summary>

		protected long entryOffset;

		protected byte[] readBuffer;

		protected SWB tarBuffer;

		private TWB currentEntry;

		/// <summary>
		/// The factory to use when allocating new entry
		/// objects.
		/// </summary>

		protected IEntryFactory entryFactory;

		private Stream inputStream;

		#endregion Instance Variables

		/// <summary>
		///
		/// </summary>
		///
		/// <param name="inputStream"></param>

		public TarInputStream(Stream inputStream)
			: this(inputStream, 20)
		{
		}

		/// <summary>
		///
		/// </summary>
		///
		/// <param name="inputStream"></param>
		/// <param name="blockFactor"></param>

		public TarInputStream(Stream inputStream, int blockFactor)
		{
			// The one-argument constructor passes a blocking factor of 20.
			this.inputStream = inputStream;
			tarBuffer = SWB.CreateInputTarBuffer(inputStream, blockFactor);
		}

		#region Stream Overrides

		/// <summary>
		/// Gets a value indicating whether the current stream supports reading.
		/// </summary>

		public override bool CanRead
		{
			get { return inputStream.CanRead; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports seeking.
		/// This property always returns <c>false</c> for this type
		/// </summary>

		public override bool CanSeek
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the current stream supports writing.
		/// This property always returns <c>false</c> for this type
		/// </summary>

		public override bool CanWrite
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the length in bytes of the stream.
		/// </summary>

		public override long Length
		{
			get { return inputStream.Length; }
		}

		/// <summary>
		/// Gets or sets the position within the current stream.
		/// </summary>

		public override long Position
		{
			get
			{
				return inputStream.Position;
			}
			set
			{
				throw new NotSupportedException(QCC.I(3005));
			}
		}

		/// <summary>
		/// Flushes the baseInputStream
		/// </summary>

		public override void Flush()
		{
			inputStream.Flush();
		}

		/// <summary>
		/// Set the streams position. This operation is not supported and will throw a NotSupportedException
		/// </summary>
		///
		/// <param name="offset">The offset relative to the origin to seek to.</param>
		/// <param name="origin">The <see cref="SeekOrigin"/> to seek from.</param>
		///
		/// <returns>The new position in the stream.</returns>
		///
		/// <exception cref="NotSupportedException">Any access</exception>

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException(QCC.I(3005));
		}

		/// <summary>
		/// Sets the length of the stream
		/// This operation is not supported and will throw a NotSupportedException
		/// </summary>
		///
		/// <param name="value">The new stream length.</param>
		///
		/// <exception cref="NotSupportedException">Any access</exception>

		public override void SetLength(long value)
		{
			throw new NotSupportedException(QCC.I(3072));
		}

		/// <summary>
		/// Writes a block of bytes to this stream using data from a buffer.
		/// This operation is not supported and will throw a NotSupportedException
		/// </summary>
		///
		/// <param name="buffer">The buffer containing bytes to write.</param>
		/// <param name="offset">The offset in the buffer of the frist byte to write.</param>
		/// <param name="count">The number of bytes to write.</param>
		///
		/// <exception cref="NotSupportedException">Any access</exception>

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException(QCC.I(3149));
		}

		/// <summary>
		/// Writes a byte to the current position in the file stream.
		/// This operation is not supported and will throw a NotSupportedException
		/// </summary>
		///
		/// <param name="value">The value to write.</param>
		///
		/// <exception cref="NotSupportedException">Any access</exception>

		public override void WriteByte(byte value)
		{
			throw new NotSupportedException(QCC.I(3218));
		}

		/// <summary>
		/// Read a byte from this stream.
		/// </summary>
		///
		/// <returns>The byte value or -1 if at eof.</returns>
		///
		/// <exception cref="IOException">
		/// An i/o error occured.
		/// </exception>
		/// <exception cref="TarException">
		/// The tar entry is corrupt.
		/// </exception>

		public override int ReadByte()
		{
			// A fresh one-byte array is made per call, and reads are limited to the current entry
			// just as in Read.
			byte[] oneByteBuffer = new byte[1];
			int num = this.Read(oneByteBuffer, 0, 1);

			if (num <= 0)
			{
				// return -1 to indicate that no byte was read.
				return -1;
			}

			return oneByteBuffer[0];
		}

		/// <summary>
		/// Reads bytes from the current stream and advances the position within the
		/// stream by the number of bytes read.
		/// </summary>
		///
		/// <param name="buffer">
		/// The buffer to store read bytes in.
		/// </param>
		/// <param name="offset">
		/// The index into the buffer to being storing bytes at.
		/// </param>
		/// <param name="count">
		/// The desired number of bytes to read.
		/// </param>
		///
		/// <returns>
		/// The number of bytes read, or 0 at end of stream/eof.
		/// </returns>
		///
		/// <exception cref="ArgumentNullException">
		/// buffer is null
		/// </exception>
		/// <exception cref="IOException">
		/// An i/o error occured.
		/// </exception>
		/// <exception cref="WUL.Tar.TarException">
		/// The tar entry is corrupt.
		/// </exception>

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}

			int totalRead = 0;

			// Returns 0 at the end of the current entry, not only at the end of the archive;
			// GetNextEntry is what moves on.
			if (entryOffset >= entrySize)
			{
				return 0;
			}

			long numToRead = count;

			// Clamp the request so no byte past the declared entry size is handed out.
			if ((numToRead + entryOffset) > entrySize)
			{
				numToRead = (entrySize - entryOffset);
			}

			// Bytes left over from a record that was only partly consumed are served first. The
			// remainder is copied into a new, shorter array each time.
			if (readBuffer != null)
			{
				int sz = (numToRead > readBuffer.Length) ? readBuffer.Length : (int)numToRead;

				Array.Copy(readBuffer, 0, buffer, offset, sz);

				if (sz >= readBuffer.Length)
				{
					readBuffer = null;
				}
				else
				{
					int newLen = readBuffer.Length - sz;
					byte[] newBuf = new byte[newLen];
					Array.Copy(readBuffer, sz, newBuf, 0, newLen);

					readBuffer = newBuf;
				}

				totalRead += sz;
				numToRead -= sz;
				offset += sz;
			}

			while (numToRead > 0)
			{
				byte[] rec = tarBuffer.ReadBlock();
				// A null record while bytes are still owed throws TarException, with the missing
				// count in the message.
				if (rec == null)
				{
					throw new WUL.Tar.TarException(QCC.I(3295) + numToRead + QCC.I(3336));
				}

				int sz = (int)numToRead;
				int recLen = rec.Length;

				// When the record is larger than what is still wanted, copy what fits and keep the
				// rest in readBuffer for the next call. readBuffer is empty at this point, because
				// the block above either drained it or already satisfied the whole request.
				if (recLen > sz)
				{
					Array.Copy(rec, 0, buffer, offset, sz);
					readBuffer = new byte[recLen - sz];
					Array.Copy(rec, sz, readBuffer, 0, recLen - sz);
				}
				else
				{
					sz = recLen;
					Array.Copy(rec, 0, buffer, offset, recLen);
				}

				totalRead += sz;
				numToRead -= sz;
				offset += sz;
			}

			// entryOffset moves by the bytes actually delivered. Available, Skip and
			// SkipToNextEntry all rely on it.
			entryOffset += totalRead;

			return totalRead;
		}

		#endregion Stream Overrides

		public override void Close()
		{
			// Closes through tarBuffer; inputStream is not closed here directly.
			tarBuffer.Close();
		}

		/// <summary>
		/// Set the entry factory for this instance.
		/// </summary>
		///
		/// <param name="factory">
		/// The factory for creating new entries.
		/// </param>
		/// <remarks>
		/// When no factory is set, entries are created directly from the
		/// header bytes.
		/// </remarks>

		public void SetEntryFactory(IEntryFactory factory)
		{
			entryFactory = factory;
		}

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
		/// Get the available data that can be read from the current
		/// entry in the archive. This does not indicate how much data
		/// is left in the entire archive, only in the current entry.
		/// This value is determined from the entry's size header field
		/// and the amount of data already read from the current entry.
		/// </summary>
		///
		/// <value>
		/// The number of available bytes for the current entry.
		/// </value>

		public long Available
		{
			get
			{
				return entrySize - entryOffset;
			}
		}

		/// <summary>
		/// Skip bytes in the input buffer. This skips bytes in the
		/// current entry's data, not the entire archive, and will
		/// stop at the end of the current entry's data if the number
		/// to skip extends beyond that point.
		/// </summary>
		///
		/// <param name="skipCount">
		/// The number of bytes to skip.
		/// </param>

		public void Skip(long skipCount)
		{
			// Skipping reads into an 8 KiB scratch array, since the stream cannot seek. It stops
			// early at the end of the entry, when Read returns 0.
			byte[] skipBuf = new byte[8 * 1024];

			for (long num = skipCount; num > 0; )
			{
				int toSkip = (num > skipBuf.Length) ? skipBuf.Length : (int)num;
				int numRead = this.Read(skipBuf, 0, toSkip);

				if (numRead <= 0)
				{
					break;
				}

				num -= numRead;
			}
		}

		/// <summary>
		/// Since we do not support marking just yet, we do nothing.
		/// </summary>

		public bool IsMarkSupported
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Since we do not support marking just yet, we do nothing.
		/// </summary>

		public void Mark(int markLimit)
		{
		}

		/// <summary>
		/// Since we do not support marking just yet, we do nothing.
		/// </summary>

		public void Reset()
		{
		}

		/// <summary>
		/// Get the next entry in this tar archive. This will skip
		/// over any remaining data in the current entry, if there
		/// is one, and place the input stream at the header of the
		/// next entry, and read the header and instantiate a new
		/// TarEntry from the header bytes and return that entry.
		/// If there are no more entries in the archive, null will
		/// be returned to indicate that the end of the archive has
		/// been reached.
		/// </summary>
		///
		/// <returns>
		/// The next TarEntry in the archive, or null.
		/// </returns>
		///
		/// <exception cref="TarException">
		/// The tar entry is corrupt.
		/// </exception>
		/// <exception cref="IOException">
		/// An i/o error occured.
		/// </exception>

		public TWB GetNextEntry()
		{
			// Once the end has been seen, every later call returns null without reading.
			if (hasHitEof)
			{
				return null;
			}

			if (currentEntry != null)
			{
				// Unread data of the previous entry must be consumed first, so that the next
				// record read is a header.
				SkipToNextEntry();
			}

			byte[] headerBuf = tarBuffer.ReadBlock();

			// Either condition ends the archive, and no header is parsed then.
			if (headerBuf == null)
			{
				hasHitEof = true;
			}
			else if (SWB.IsEndOfArchiveBlock(headerBuf))
			{
				hasHitEof = true;
			}

			if (hasHitEof)
			{
				currentEntry = null;
			}
			else
			{
				try
				{
					var hdr = new TarHeader();
					hdr.ParseBuffer(headerBuf);

					if (!hdr.IsChecksumValid)
					{
						throw new WUL.Tar.TarException(QCC.I(3363));
					}

					// entrySize is set from this header before the long-name branch, so that Read
					// will deliver the name data that follows it.
					entryOffset = 0;
					entrySize = hdr.Size;

					System.Text.StringBuilder nameBuffer = null;

					// A GNU long-name record holds the name of the entry whose header follows it.
					// The name is read in pieces of at most 512 bytes, and each piece is cut at
					// its first NUL, so padding is dropped.
					if (hdr.TypeFlag == 'L')
					{
						byte[] nameBuf = new byte[512];
						long remaining = entrySize;

						nameBuffer = new System.Text.StringBuilder();

						while (remaining > 0)
						{
							int numRead = Read(nameBuf, 0, (remaining <= nameBuf.Length) ? (int)remaining : nameBuf.Length);

							if (numRead == -1)
							{
								throw new WUL.Tar.InvalidHeaderException(QCC.I(3416));
							}

							nameBuffer.Append(TarHeader.ParseName(nameBuf, 0, numRead).ToString());
							remaining -= numRead;
						}

						// Skip whatever is left of the name data, then fetch the header the name
						// belongs to.
						SkipToNextEntry();

						// Read next block status...
						headerBuf = tarBuffer.ReadBlock();
					}
					else if (hdr.TypeFlag == TarHeader.TypeGlobalExtendedHeader) 	// POSIX tar global header.
					{
						// Extended, global and volume headers have their data skipped and are
						// replaced by the header after them. Their contents are not applied.
						SkipToNextEntry();
						headerBuf = tarBuffer.ReadBlock();
					}
					else if (hdr.TypeFlag == TarHeader.TypeExtendedHeader) // POSIX tar extension header.
					{
						SkipToNextEntry();
						headerBuf = tarBuffer.ReadBlock();
					}
					else if (hdr.TypeFlag == TarHeader.TypeGnuVolumeHeader)
					{
						SkipToNextEntry();
						headerBuf = tarBuffer.ReadBlock();
					}
					else if (hdr.TypeFlag != TarHeader.TypeNormal &&
							 hdr.TypeFlag != TarHeader.TypeOldNormal &&
							 hdr.TypeFlag != TarHeader.TypeDirectory)
					{
						// Every other type except regular files and directories is handled the
						// same way. Only one such header is skipped per call; the header that
						// follows is used as it stands.
						SkipToNextEntry();
						headerBuf = tarBuffer.ReadBlock();
					}

					if (entryFactory == null)
					{
						currentEntry = new TWB(headerBuf);

						if (nameBuffer != null)
						{
							// nameBuffer is used only on this path. With a factory set, the
							// collected long name is not passed on.
							currentEntry.Name = nameBuffer.ToString();
						}
					}
					else
					{
						currentEntry = entryFactory.CreateEntry(headerBuf);
					}

					// Reset again from the entry actually returned, so Read is limited by it
					// rather than by a skipped header.
					entryOffset = 0;
					entrySize = currentEntry.Size;
				}
				catch (InvalidHeaderException ex)
				{
					// Clear the entry state so later Read calls return 0. Then rethrow with a
					// message formatted from the buffer state and the original text.
					entrySize = 0;
					entryOffset = 0;
					currentEntry = null;
					string errorText = string.Format(QCC.I(3477), tarBuffer.CurrentBlock, tarBuffer.CurrentRecord, ex.Message);
					throw new WUL.Tar.InvalidHeaderException(errorText);
				}
			}

			return currentEntry;
		}

		/// <summary>
		/// Reads the next entry in the current tar archive as raw data into the TarOutputStream.
		/// </summary>
		///
		/// <param name="outputStream">Output stream to store data read.</param>

		public void CopyEntryContents(Stream outputStream)
		{
			byte[] rec = new byte[32 * 1024];

			for (; ; )
			{
				// Copies only the rest of the current entry, in 32 KiB pieces; the loop ends when
				// Read returns 0.
				int numRead = this.Read(rec, 0, rec.Length);

				if (numRead <= 0)
				{
					break;
				}

				outputStream.Write(rec, 0, numRead);
			}
		}

		/// <summary>
		/// Skip to the end of the current tar entry.
		/// </summary>

		private void SkipToNextEntry()
		{
			long trailingGarbage = entrySize - entryOffset;

			if (trailingGarbage > 0)
			{
				Skip(trailingGarbage);
			}

			// Anything still in readBuffer lies beyond the end of the entry. It is dropped so the
			// next read starts at a fresh record.
			readBuffer = null;
		}
	}
}
