namespace A
{
	/// <summary>A data item's id as an object (006_A's twin: IMediaIdentity.Id).</summary>
	public interface DNH
	{
		object WC { get; }
	}
}
