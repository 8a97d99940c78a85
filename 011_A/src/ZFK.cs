/*
 * A count and a running size total: DB() adds one to the count, DB(long) adds to the size, and
 * flag is always false.
 */
namespace A;

internal class ZFK : CPH
{
	public ZFK()
	{
	}

	public ZFK(int count, long size)
	{
		this.count = count;
		this.size = size;
		flag = false;
	}

	public void DB()
	{
		count++;
	}

	public void DB(long amount)
	{
		size += amount;
	}

	public int Z
	{
		get
		{
			return count;
		}
		set
		{
			count = value;
		}
	}

	public long I => size;

	public bool CB => flag;

	private long size;

	private int count;

	private bool flag;
}
