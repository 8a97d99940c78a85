/*
 * The folder list used by DGK, with lookups by path and a single shared NamedCache folder that is
 * created on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace A;

internal class EGK : ZALRELIN.Device.DataItemList<SymbianAlbum, SNH>, UNH, ICollection, IEnumerable
{
	private DGK owner;

	public EGK(DGK I)
	{
		owner = I;
	}

	public SNH GZ(JMH entry, QJH category)
	{
		// An existing folder is looked up by entry.Z before adding, so each path appears once; the
		// name-and-path overload below always adds a new folder.
		SNH folder = UD(entry.Z);
		if (folder == null)
		{
			folder = new SymbianAlbum(entry, category);
			Add(folder);
		}
		return folder;
	}

	public SNH GZ(string name, string path, QJH category)
	{
		SNH item = new SymbianAlbum(name, path, category);
		Add(item);
		return item;
	}

	/// <summary>
	/// A folder is made only by the scan, as DFK's albums: making one by name is not supported.
	/// </summary>
	public SNH JB(string I, QJH Z)
	{
		throw new NotSupportedException();
	}

	public SymbianAlbum GZ()
	{
		foreach (SNH item in (IEnumerable<SNH>)this)
		{
			SymbianAlbum folder = SymbianAlbumCast.From(item);
			if (folder.Category == QJH.NamedCache)
			{
				return folder;
			}
		}
		return null;
	}

	public SymbianAlbum JT
	{
		get
		{
			SymbianAlbum folder = GZ();
			if (folder == null)
			{
				// When no NamedCache folder exists, JT builds one from the owner's storage path
				// chain, adds it and calls YQ.
				string text = TwoStringConcat.Join(owner.OD.Device.YB.XO.CB, MGK.I(4567));
				folder = new SymbianAlbum(MGK.I(4594), text, QJH.NamedCache);
				Add(folder);
				folder.YQ();
			}
			return folder;
		}
	}

	SNH UNH.JT => JT;

	SNH UNH.UD(string I)
	{
		return UD(I);
	}

	public SymbianAlbum UD(string I)
	{
		foreach (SNH item in (IEnumerable<SNH>)this)
		{
			SymbianAlbum folder = SymbianAlbumCast.From(item);
			// Paths compare ignoring case, and the first match wins.
			if (string.Compare(folder.NC, I, ignoreCase: true) == 0)
			{
				return folder;
			}
		}
		return null;
	}

	void UNH.Clear()
	{
		base.Clear();
	}

	bool UNH.UL(SNH I)
	{
		return base.Remove(I);
	}

	void UNH.RemoveAt(int I)
	{
		base.RemoveAt(I);
	}

	SNH UNH.this[int I]
	{
		get { return base[I]; }
	}
}
