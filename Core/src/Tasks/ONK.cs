namespace A
{
	/// <summary>The error code of a finished task (009_A casts CKK to it); 0 when there was none.</summary>
	public interface ONK
	{
		int JB { get; }
	}
}
