// Stands in for MonoMac.Foundation.NSThread; only the main thread is named (see MainLoop).
namespace MonoMac.Foundation
{
	public class NSThread : NSObject
	{
		NSThread()
		{
		}

		public static NSThread MainThread { get; } = new NSThread();
	}
}
