using System;

namespace A
{
	/// <summary>
	/// An application of a backup's app list (apps.xml; BackupExchangeManager's CXB wraps it): its
	/// number, key, name and version, and its update methods.
	/// </summary>
	public class PXB : WVD
	{
		public int Id;
		public string Key;
		public string Name;
		public string Version;
		public SXB[] UpdateMethods;
	}

	/// <summary>
	/// An update method of an application (BackupExchangeManager's FXB wraps it): the key and number
	/// of its application, and when it was made and last changed.
	/// </summary>
	public class SXB : WVD
	{
		public string Application;
		public int Group;
		public DateTime Created;
		public DateTime Modified;
	}
}
