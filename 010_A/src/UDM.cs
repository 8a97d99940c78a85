using Microsoft.Win32;

namespace A
{
	/// <summary>
	/// Checks that the converter engine the server hands on to is registered on this machine under
	/// BDM's ProgId. The engine is not in this repository, so here it is never found.
	/// </summary>
	internal static class UDM
	{
		internal static bool HC()
		{
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(BDM.Z))
			{
				return key != null;
			}
		}
	}
}
