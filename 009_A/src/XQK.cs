namespace A
{
	/// <summary>
	/// A side of the connect window: the source slot and the destination slot. Primary and I name
	/// the source side, Secondary and Z the destination side (CVI maps I and Z to MQI.I and MQI.Z).
	/// </summary>
	public enum XQK
	{
		Source = 0,
		Destination = 1,

		Primary = Source,
		Secondary = Destination,
		I = Source,
		Z = Destination,
	}
}
