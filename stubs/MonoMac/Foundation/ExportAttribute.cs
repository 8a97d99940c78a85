// Stands in for MonoMac.Foundation.ExportAttribute: the selector a method answers to.
using System;

namespace MonoMac.Foundation
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExportAttribute : Attribute
	{
		public ExportAttribute(string selector)
		{
			Selector = selector;
		}

		public string Selector { get; private set; }
	}
}
