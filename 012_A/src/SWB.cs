using System;
using System.IO;

namespace A
{
	/// <summary>
	/// The blocks of a tar archive (WUL.Tar's TarInputStream and TarOutputStream): the stream is read
	/// and written in records of a number of 512-byte blocks (the blocking factor). ReadBlock gives
	/// null once the stream has no block left, as the reader expects of an archive that ends; a
	/// record cut short gives the blocks it holds. The writer fills its last record with zeros at
	/// Close. The obfuscator gave RecordSize and three methods one name, I; here they have their own.
	/// </summary>
	public class SWB
	{
		public const int BlockSize = 512;

		private readonly Stream stream;
		private readonly bool writing;
		private readonly byte[] record;
		private int blocksInRecord;
		private int currentBlock;
		private int currentRecord = -1;

		private SWB(Stream stream, int blockFactor, bool writing)
		{
			this.stream = stream;
			this.writing = writing;
			this.record = new byte[blockFactor * BlockSize];
			if (writing)
			{
				this.currentRecord = 0;
			}
		}

		public static SWB CreateInputTarBuffer(Stream inputStream, int blockFactor)
		{
			return new SWB(inputStream, blockFactor, false);
		}

		public static SWB CreateOutputTarBuffer(Stream outputStream, int blockFactor)
		{
			return new SWB(outputStream, blockFactor, true);
		}

		public int RecordSize
		{
			get { return this.record.Length; }
		}

		/// <summary>The block within the current record.</summary>
		public int CurrentBlock
		{
			get { return this.currentBlock; }
		}

		public int CurrentRecord
		{
			get { return this.currentRecord; }
		}

		/// <summary>Whether a block is the archive's end: all of it zero.</summary>
		public static bool IsEndOfArchiveBlock(byte[] block)
		{
			for (int i = 0; i < BlockSize; i++)
			{
				if (block[i] != 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>The next block, or null when the stream ends before it.</summary>
		public byte[] ReadBlock()
		{
			if (this.currentBlock >= this.blocksInRecord)
			{
				int read = 0;
				int count;
				while (read < this.record.Length && (count = this.stream.Read(this.record, read, this.record.Length - read)) > 0)
				{
					read += count;
				}
				this.blocksInRecord = read / BlockSize;
				this.currentBlock = 0;
				this.currentRecord++;
				if (this.blocksInRecord == 0)
				{
					return null;
				}
			}
			byte[] block = new byte[BlockSize];
			Array.Copy(this.record, this.currentBlock * BlockSize, block, 0, BlockSize);
			this.currentBlock++;
			return block;
		}

		public void WriteBlock(byte[] block)
		{
			this.WriteBlock(block, 0);
		}

		/// <summary>Writes the block that starts at offset; a full record goes to the stream.</summary>
		public void WriteBlock(byte[] buffer, int offset)
		{
			Array.Copy(buffer, offset, this.record, this.currentBlock * BlockSize, BlockSize);
			this.currentBlock++;
			if (this.currentBlock * BlockSize == this.record.Length)
			{
				this.stream.Write(this.record, 0, this.record.Length);
				this.currentBlock = 0;
				this.currentRecord++;
			}
		}

		/// <summary>Ends the archive: a writer's last record is filled with zeros; the stream is closed.</summary>
		public void Close()
		{
			if (this.writing && this.currentBlock > 0)
			{
				Array.Clear(this.record, this.currentBlock * BlockSize, this.record.Length - this.currentBlock * BlockSize);
				this.stream.Write(this.record, 0, this.record.Length);
				this.currentBlock = 0;
				this.currentRecord++;
			}
			this.stream.Close();
		}
	}
}
