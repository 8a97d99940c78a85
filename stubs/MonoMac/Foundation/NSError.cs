// Stands in for MonoMac.Foundation.NSError; the project only holds a reference to one.
namespace MonoMac.Foundation
{
	public class NSError : NSObject
	{
	}
}
