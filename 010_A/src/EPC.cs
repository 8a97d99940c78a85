namespace A
{
	/// <summary>
	/// Engine option of the converter (DDM.AC).
	/// </summary>
	public enum EPC
	{
	}
}
