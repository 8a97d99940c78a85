// Part of the MonoMac stand-in, in place of the screen: what the windows show is printed to
// standard output, one line per change: the kind of change, then its values, each after a tab
// (a tab or line break inside a value is written \t or \n). The stand-in prints
//   window <title>            a window ordered front
//   sheet <title> <parent>    a sheet begun on a window
//   title <title>             the new title of a window on screen
//   closed <title>            a window on screen closed or ordered out
//   alert <message> <info>    an alert run
//   open <url>                a URL opened
//   launch <name>             an application launched
// and the program's own classes print what they set on their views through Show.
using System;
using System.Text;

namespace MonoMac.AppKit
{
	public static class Screen
	{
		static readonly object sync = new object();

		public static void Show(string what, params object[] values)
		{
			var line = new StringBuilder(what);
			foreach (object value in values) {
				line.Append('\t');
				if (value != null)
					line.Append(value.ToString().Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\t", "\\t"));
			}
			lock (sync) {
				Console.Out.WriteLine(line.ToString());
				Console.Out.Flush();
			}
		}
	}
}
