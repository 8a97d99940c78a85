using System;
using A;
using System.IO;

namespace WUL.BlackBerryBackup
{
	/// <summary>
	/// ¤<summary>
	/// 	A backup file stored on disk
	/// </summary>
	/// </summary>

	internal class BackupFileItem : FFE, IIH, IDisposable
	{
		/// <summary>
		/// ¤<summary>
		/// 	Create an instance for the backup file at the specified path</summary>
		/// </summary>

		public BackupFileItem(string path)
			: base(path, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, UFE.BackupFile, string.Empty, string.Empty, false)
		{
		}

		protected override void ZP(bool disposing)
		{
			base.ZP(disposing);
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the path of the backup file</summary>
		/// </summary>

		public string FilePath
		{
			get { return base.WC; }
			// The path is fixed at construction, and assigning it always throws
			// NotSupportedException.
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the time the backup file was created</summary>
		/// </summary>

		public DateTime CreationTime
		{
			// Both times are read from the file system on every access, not cached, and are in
			// local time.
			get { return File.GetCreationTime(FilePath); }
		}

		/// <summary>
		/// ¤<summary>
		/// 	Gets the time the backup file was last written</summary>
		/// </summary>

		public DateTime LastWriteTime
		{
			get { return File.GetLastWriteTime(FilePath); }
		}

		// IIH's names for the members above.
		string IIH.NC { get => FilePath; set => FilePath = value; }
		DateTime IIH.PC => CreationTime;
		DateTime IIH.BD => LastWriteTime;
	}
}
