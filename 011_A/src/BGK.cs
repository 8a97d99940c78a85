/*
 * Holds one storage volume's kind, name, root path, unit and three sizes.
 */
using System;

namespace A;

internal class BGK : FPH
{
	public BGK()
	{
	}

	internal BGK(CJH kind, string name, GPH unit)
	{
		this.kind = kind;
		this.name = name;
		this.unit = unit;
	}

	internal void SetSizes(long first, long second, long third, GPH unit)
	{
		// The first two sizes are clamped at zero, so -5 is stored as 0; the third is kept as
		// given, negative values included.
		firstSize = Math.Max(0L, first);
		secondSize = Math.Max(0L, second);
		thirdSize = third;
		this.unit = unit;
	}

	/// <summary>
	/// Has the same effect as the CB setter.
	/// </summary>
	internal void SetPath(string path)
	{
		rootPath = path;
	}

	public long I => firstSize;

	public long Z => secondSize;

	public long AB => thirdSize;

	public CJH BB => kind;

	public string FB => name;

	public string CB
	{
		get
		{
			return rootPath;
		}
		internal set
		{
			rootPath = value;
		}
	}

	public GPH DB => unit;

	private long firstSize;

	private long secondSize;

	private long thirdSize;

	private string name;

	private string rootPath;

	private CJH kind;

	private GPH unit;
}
