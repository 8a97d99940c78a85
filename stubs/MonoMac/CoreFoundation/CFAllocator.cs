// Stands in for MonoMac.CoreFoundation.CFAllocator; the default allocator's handle is NULL, as
// kCFAllocatorDefault is.
using System;

namespace MonoMac.CoreFoundation
{
	public class CFAllocator
	{
		CFAllocator()
		{
		}

		public static CFAllocator Default { get; } = new CFAllocator();

		public IntPtr Handle {
			get { return IntPtr.Zero; }
		}
	}
}
