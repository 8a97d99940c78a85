using MonoMac.AppKit;
using MonoMac.ObjCRuntime;
using System;
using System.IO;

namespace A
{
	internal class NUI
	{
		/// <summary>
		/// Paths resolve two levels above BaseDirectory. A failed dlopen returns false, which Main
		/// ignores.
		/// </summary>
		private static bool LoadFramework(string name)
		{
			IntPtr ptr = Dlfcn.dlopen(string.Format(KVI.I(17926), Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString()), name, name), 0);
			return ptr != IntPtr.Zero;
		}

		private static bool LoadLibrary(string name)
		{
			IntPtr ptr = Dlfcn.dlopen(string.Format(KVI.I(17991), Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).ToString()), name), 0);
			return ptr != IntPtr.Zero;
		}

		/// <summary>
		/// Native loads run before NSApplication.Init and Main, after the working directory is set.
		/// </summary>
		private static void Main(string[] args)
		{
			Environment.CurrentDirectory = Path.GetDirectoryName(LSK.I);
			LoadFramework(KVI.I(18040));
			LoadFramework(KVI.I(18071));
			LoadFramework(KVI.I(18096));
			LoadFramework(KVI.I(18123));
			LoadFramework(KVI.I(18146));
			LoadFramework(KVI.I(18161));
			LoadLibrary(KVI.I(18200));
			NSApplication.Init();
			NSApplication.Main(args);
		}
	}
}
