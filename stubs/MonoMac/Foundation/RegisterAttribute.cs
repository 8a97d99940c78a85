// Stands in for MonoMac.Foundation.RegisterAttribute: the Objective-C class name of a managed
// class; NSApplication.Main creates the class registered as "AppDelegate".
using System;

namespace MonoMac.Foundation
{
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
