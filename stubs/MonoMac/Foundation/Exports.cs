// Part of the MonoMac stand-in, in place of the Objective-C message dispatch: finds the method a
// class exports under a selector ([Export]/[Action]), keeps the objects whose classes export
// selectors, and calls them for PerformSelector, sheet ends and the main loop's stdin lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace MonoMac.Foundation
{
	internal static class Exports
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> byType = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly List<WeakReference> targets = new List<WeakReference>();
		static readonly char[] blanks = { ' ', '\t' };

		internal static Dictionary<string, MethodInfo> Of(Type type)
		{
			lock (byType) {
				Dictionary<string, MethodInfo> map;
				if (!byType.TryGetValue(type, out map)) {
					map = new Dictionary<string, MethodInfo>();
					for (Type t = type; t != null; t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							foreach (ExportAttribute a in m.GetCustomAttributes(typeof(ExportAttribute), false))
								if (!map.ContainsKey(a.Selector))
									map[a.Selector] = m;
					byType[type] = map;
				}
				return map;
			}
		}

		internal static void Register(NSObject obj)
		{
			if (Of(obj.GetType()).Count == 0)
				return;
			lock (targets) {
				targets.RemoveAll(w => !w.IsAlive);
				targets.Add(new WeakReference(obj));
			}
		}

		/// <summary>Sends the selector to the object, as objc_msgSend; the arguments go in order.</summary>
		internal static object Send(NSObject target, string selector, params object[] args)
		{
			MethodInfo m;
			if (!Of(target.GetType()).TryGetValue(selector, out m))
				throw new InvalidOperationException(string.Format("-[{0} {1}]: unrecognized selector sent to instance", target.GetType().Name, selector));
			ParameterInfo[] ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values[i] = i < args.Length ? args[i] : Default(ps[i].ParameterType);
			return Invoke(target, m, values);
		}

		/// <summary>
		/// A stdin line "selector [argument...]": the app delegate when it exports the selector, else
		/// the newest live object that does. Arguments are split at blanks; a last string parameter
		/// takes the rest of the line; missing ones are null, 0 or false.
		/// </summary>
		internal static void Dispatch(string line, NSObject first)
		{
			line = line.Trim();
			if (line.Length == 0)
				return;
			int blank = line.IndexOfAny(blanks);
			string selector = blank < 0 ? line : line.Substring(0, blank);
			string rest = blank < 0 ? string.Empty : line.Substring(blank + 1).Trim();
			NSObject target = Target(selector, first);
			if (target == null) {
				Console.Error.WriteLine("no target for selector " + selector);
				return;
			}
			MethodInfo m = Of(target.GetType())[selector];
			ParameterInfo[] ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) {
				Type type = ps[i].ParameterType;
				string token = rest;
				if (i < ps.Length - 1 || (type != typeof(string) && type != typeof(NSString))) {
					blank = rest.IndexOfAny(blanks);
					token = blank < 0 ? rest : rest.Substring(0, blank);
					rest = blank < 0 ? string.Empty : rest.Substring(blank + 1).TrimStart();
				}
				values[i] = token.Length == 0 ? Default(type) : Parse(token, type);
			}
			Invoke(target, m, values);
		}

		static NSObject Target(string selector, NSObject first)
		{
			if (first != null && Of(first.GetType()).ContainsKey(selector))
				return first;
			lock (targets) {
				for (int i = targets.Count - 1; i >= 0; i--) {
					var obj = targets[i].Target as NSObject;
					if (obj != null && Of(obj.GetType()).ContainsKey(selector))
						return obj;
				}
			}
			return null;
		}

		static object Parse(string token, Type type)
		{
			if (type == typeof(string))
				return token;
			if (type.IsAssignableFrom(typeof(NSString)))
				return new NSString(token);
			if (type == typeof(NSNumber)) {
				long whole;
				if (long.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
					return new NSNumber(whole);
				return new NSNumber(double.Parse(token, CultureInfo.InvariantCulture));
			}
			if (type == typeof(bool)) {
				switch (token.ToLowerInvariant()) {
				case "1": case "yes": case "true": return true;
				case "0": case "no": case "false": return false;
				}
				throw new FormatException("not a bool: " + token);
			}
			if (type.IsEnum)
				return Enum.Parse(type, token, true);
			if (type == typeof(IntPtr))
				return new IntPtr(long.Parse(token, CultureInfo.InvariantCulture));
			if (typeof(NSObject).IsAssignableFrom(type))
				throw new ArgumentException(string.Format("a {0} cannot be typed in: {1}", type.Name, token));
			return Convert.ChangeType(token, type, CultureInfo.InvariantCulture);
		}

		static object Default(Type type)
		{
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		static object Invoke(NSObject target, MethodInfo m, object[] values)
		{
			try {
				return m.Invoke(target, values);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
