namespace A
{
	/// <summary>
	/// The form in which the program hands on the password of a source's backup (QSI.PB(NSString)
	/// stores it as the backup's OC): coded by the program's text crypto (YUI), as it codes the
	/// texts it keeps. Not 002_A's WinphoneBackupDevice.ABL, the WinPhone plug-in's entry.
	/// </summary>
	internal sealed class ABL
	{
		internal static string I(string password)
		{
			return YUI.Encore(password);
		}
	}
}
