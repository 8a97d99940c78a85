namespace A
{
	/// <summary>
	/// A data item with change tracking (006_A's twin: IDataItem): its state BU, YQ to accept its
	/// changes, WT to mark it deleted, VT to reject its changes.
	/// </summary>
	public interface XVD
	{
		YVD BU { get; }

		void YQ();

		void WT();

		void VT();
	}
}
