namespace A
{
	/// <summary>
	/// The callback AGK hands the PC-connectivity API with a folder's details: as the holders of
	/// SymbianSerial.cs, null until a caller assigns it, and nothing does.
	/// </summary>
	internal sealed class XIK
	{
		internal static FolderInfoCallback I;
	}
}
