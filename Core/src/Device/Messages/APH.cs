namespace A
{
	/// <summary>A message library's counter GN; HN counts anew.</summary>
	public interface APH
	{
		CPH GN { get; }

		MMK HN(BKK callback, object state);
	}
}
