// Stands in for MonoMac.ObjCRuntime.Dlfcn: there are no Mac frameworks or libraries here, so
// dlopen finds nothing.
using System;

namespace MonoMac.ObjCRuntime
{
	public static class Dlfcn
	{
		public static IntPtr dlopen(string path, int mode)
		{
			return IntPtr.Zero;
		}
	}
}
