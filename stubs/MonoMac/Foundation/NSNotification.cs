// Stands in for MonoMac.Foundation.NSNotification: a notification's name and the object it is
// about (a window's WillClose sender, an application's launch).
namespace MonoMac.Foundation
{
	public class NSNotification : NSObject
	{
		internal NSNotification(string name, NSObject obj)
		{
			Name = name;
			Object = obj;
		}

		public string Name { get; private set; }

		public NSObject Object { get; private set; }
	}
}
