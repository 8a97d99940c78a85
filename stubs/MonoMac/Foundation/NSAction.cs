// Stands in for MonoMac.Foundation.NSAction, the block type of InvokeOnMainThread and sheets.
namespace MonoMac.Foundation
{
	public delegate void NSAction();
}
