// Stands in for MonoMac.Foundation.NSThread: the main thread (see MainLoop), or another thread,
// which PerformSelector runs on a worker.
namespace MonoMac.Foundation
{
	public class NSThread : NSObject
	{
		public NSThread()
		{
		}

		public static NSThread MainThread { get; } = new NSThread();
	}
}
