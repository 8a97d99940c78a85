/*
 * Lists supported document files on the phone's storage into folders. Sync clears the folder list,
 * opens a storage handle and scans recursively from the root, adding each non-empty supported file
 * to the folder for its directory. Directories whose paths contain either cache marker all collect
 * into one shared NamedCache folder. Folders left empty go to VT, and the others to YQ.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace A;

internal class DGK : QNH, VMH, WJK, UJK, QJK, TJK, IJH
{
	private static string[] extensions;

	private RJK syncState;

	private int syncVersion;

	private EGK folders;

	private UEK storage;

	public UEK OD => storage;

	public UNH PS => folders;

	public int PK
	{
		get
		{
			int num = 0;
			foreach (SNH item in (IEnumerable<SNH>)folders)
			{
				SymbianAlbum folder = SymbianAlbumCast.From(item);
				num += folder.IT.Count;
			}
			return num;
		}
	}

	public VJK OB => VJK.Archive;

	public SJK PB => SJK.Async;

	public string[] GB => extensions;

	public OIH HB => null;

	public JJH IB => JJH.Storage;

	public RJK SyncState => syncState;

	public int SyncVersion => syncVersion;

	public INH GZ => null;

	/// <summary>
	/// The folders are read off the phone and never written back, as CFK's albums: saving them is
	/// not supported.
	/// </summary>
	public MMK LB(BKK I, object Z)
	{
		throw new NotSupportedException();
	}

	public MMK LB(BKK I, DKK Z, object AB)
	{
		throw new NotSupportedException();
	}

	public DGK(UEK I)
	{
		storage = I;
		folders = new EGK(this);
		syncState = RJK.NotStarted;
	}

	static DGK()
	{
		string[] array = StringArrayFactory.Create(14);
		array[0] = MGK.I(4735);
		array[1] = MGK.I(4742);
		array[2] = MGK.I(4749);
		array[3] = MGK.I(4756);
		array[4] = MGK.I(4756);
		array[5] = MGK.I(4765);
		array[6] = MGK.I(4772);
		array[7] = MGK.I(4779);
		array[8] = MGK.I(4786);
		array[9] = MGK.I(4793);
		array[10] = MGK.I(4800);
		array[11] = MGK.I(4807);
		array[12] = MGK.I(4814);
		array[13] = MGK.I(4821);
		extensions = array;
	}

	public MMK KB(BKK I, object Z)
	{
		// The default call passes a limit of 50 and no filter.
		return KB(50, null, I, Z);
	}

	public MMK KB(int limit, WMH filter, BKK callback, object state)
	{
		syncState = RJK.Started;
		RLK rLK = new RLK(new DLK(Sync), null, callback, state);
		rLK.FB();
		return rLK;
	}

	private bool Sync(RLK task, object state)
	{
		// Locking this keeps two syncs from clearing and refilling the folder list at the same
		// time.
		lock (this)
		{
			string str = MGK.I(4224);
			folders.ListClear();
			IntPtr intPtr = storage.VB();
			try
			{
				if (PointerInequality.AreDifferent(intPtr, IntPtr.Zero))
				{
					Scan(str, intPtr);
					syncState = RJK.Completed;
				}
				else
				{
					syncState = RJK.Failed;
				}
			}
			catch (Exception ex)
			{
				syncState = RJK.Failed;
				Trace.WriteLine(ex.Message);
				Trace.WriteLine(ex.StackTrace);
			}
			finally
			{
				storage.VB(intPtr);
			}
			// SyncVersion increases after every pass, failed ones too.
			syncVersion++;
		}
		return syncState == RJK.Completed;
	}

	internal void Scan(string path, IntPtr handle)
	{
		JMH[] array = storage.RB(path, handle);
		JMH[] array2 = array;
		foreach (JMH directory in array2)
		{
			string directoryPath = directory.Z;
			SNH folder;
			QJH category = GetCategory(directoryPath);
			if (category == QJH.NamedCache)
			{
				// An existing NamedCache folder is reused, so all cache directories share it.
				folder = folders.GZ();
				if (folder == null)
				{
					string folderPath = directoryPath;
					string[] parts = folderPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
					// Paths with more than three parts are cut to their first three, so a path
					// with parts a, b, c, d and e yields a folder built from a, b and c.
					if (StringArrayLength.Of(parts) > 3)
					{
						folderPath = TwoStringConcat.Join(MGK.I(4224), string.Join(MGK.I(4106), parts, 0, 3));
					}
					folder = folders.GZ(Path.GetFileName(folderPath), folderPath, category);
				}
			}
			else
			{
				folder = folders.GZ(directory, category);
			}
			JMH[] array3 = storage.QB(directoryPath, handle);
			JMH[] array4 = array3;
			foreach (JMH entry in array4)
			{
				// A file is added only when EB is false, bit 1 of BB is set, its size AB is above
				// zero and its extension is supported.
				if (!entry.EB && ((int)entry.BB & 1) == 1 && entry.AB > 0L && IsSupported(entry.I))
				{
					Trace.WriteLine(TwoStringConcat.Join(MGK.I(4652), entry.Z));
					RNH item = SymbianAlbumCast.From(folder).IT.GZ(entry, storage);
					item.YQ();
				}
			}
			if (folder.IT.Count > 0)
			{
				folder.YQ();
			}
			else
			{
				folder.VT();
			}
			Scan(directory.Z, handle);
		}
	}

	internal static bool IsSupported(string path)
	{
		// The extension loses its leading dots and is lower-cased before it is matched against the
		// table.
		string extension = Path.GetExtension(path).TrimStart('.').ToLower();
		return Array.Exists(extensions, candidate => StringEquality.AreEqual(candidate, extension));
	}

	private QJH GetCategory(string path)
	{
		// The suffix test runs first, so a path ending in MGK.I(4425) is Temp even when it also
		// contains a cache marker.
		if (path.EndsWith(MGK.I(4425)))
		{
			return QJH.Temp;
		}
		string value = MGK.I(4681);
		if (path.Contains(value))
		{
			return QJH.NamedCache;
		}
		value = MGK.I(4712);
		if (path.Contains(value))
		{
			return QJH.NamedCache;
		}
		return QJH.FileSystem;
	}
}
