// Stands in for MonoMac.Foundation.ActionAttribute: an exported method that a menu item or
// control sends (the main menu's items are built from them).
using System;

namespace MonoMac.Foundation
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ActionAttribute : ExportAttribute
	{
		public ActionAttribute(string selector) : base(selector)
		{
		}
	}
}
