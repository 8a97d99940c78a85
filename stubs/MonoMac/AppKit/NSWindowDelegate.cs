// Stands in for MonoMac.AppKit.NSWindowDelegate; the project uses it as a base class only.
using MonoMac.Foundation;

namespace MonoMac.AppKit
{
	public class NSWindowDelegate : NSObject
	{
	}
}
