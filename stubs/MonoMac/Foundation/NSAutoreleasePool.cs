// Stands in for MonoMac.Foundation.NSAutoreleasePool. Objects here are managed by the garbage
// collector, so the pool holds nothing; disposing it drops its handle like any NSObject.
namespace MonoMac.Foundation
{
	public class NSAutoreleasePool : NSObject
	{
	}
}
