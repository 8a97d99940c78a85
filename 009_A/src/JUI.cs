using MonoMac.AppKit;
using MonoMac.CoreFoundation;
using MonoMac.Foundation;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace A
{
	internal static class JUI
	{
		/// <summary>
		/// Zero means no sleep assertion is held.
		/// </summary>
		private static uint sleepAssertion;

		/// <summary>
		/// Compared with IOKit return codes; 0 is success.
		/// </summary>
		private static int successCode;

		private static string assertionType = KVI.I(17660);

		/// <summary>
		/// 255 is the IOKit assertion "on" level.
		/// </summary>
		private static uint assertionLevel = 255u;

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOPMAssertionRelease")]
		internal static extern int I(uint I);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOPMAssertionCreateWithName")]
		internal static extern int I(IntPtr I, uint Z, IntPtr AB, out IntPtr BB);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceGetMatchingService")]
		internal static extern uint I(uint I, IntPtr Z);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOServiceMatching")]
		internal static extern IntPtr I([MarshalAs(UnmanagedType.LPStr)] string I);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IORegistryEntryCreateCFProperty")]
		internal static extern IntPtr Z(uint I, IntPtr Z, IntPtr AB, uint BB);

		[DllImport("/System/Library/Frameworks/IOKit.framework/IOKit", EntryPoint = "IOObjectRelease")]
		internal static extern int Z(uint I);

		[DllImport("/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation")]
		private static extern void CFRelease(IntPtr cf);

		public static int Z(string I, uint Z, string AB, out IntPtr BB)
		{
			CFString cFString = new CFString(I);
			CFString cFString2 = new CFString(AB);
			BB = IntPtr.Zero;
			return JUI.I(cFString.Handle, Z, cFString2.Handle, out BB);
		}

		/// <summary>
		/// Returns UWI.I when the property string is empty.
		/// </summary>
		public static string I(uint I, string Z, CFAllocator AB, uint BB)
		{
			string text = UWI.I;
			CFString cFString = new CFString(Z);
			IntPtr property = JUI.Z(I, cFString.Handle, AB.Handle, BB);
			cFString.Dispose();
			CFString cFString2 = new CFString(property);
			CFRelease(property);
			if (cFString2.Length > 0)
			{
				text = ((object)cFString2).ToString();
			}
			cFString2.Dispose();
			return text;
		}

		/// <summary>
		/// Null and empty strings count as equal.
		/// </summary>
		public static bool I(string I, string Z)
		{
			if (string.IsNullOrEmpty(I) && string.IsNullOrEmpty(Z))
			{
				return true;
			}
			return string.Equals(I, Z);
		}

		/// <summary>
		/// Both empty gives true. If only one is empty, the result is false; otherwise it is a
		/// prefix test.
		/// </summary>
		public static bool Z(string I, string Z)
		{
			if (string.IsNullOrEmpty(I) && string.IsNullOrEmpty(Z))
			{
				return true;
			}
			if (!string.IsNullOrEmpty(I) && !string.IsNullOrEmpty(Z))
			{
				return I.StartsWith(Z);
			}
			return string.Equals(I, Z);
		}

		/// <summary>
		/// Inserts a separator only when neither side has a slash at the join. An empty side
		/// returns the other side.
		/// </summary>
		public static string pm(string I, string Z)
		{
			if (!string.IsNullOrEmpty(I))
			{
				if (!string.IsNullOrEmpty(Z))
				{
					if (I[I.Length - 1] != '/' && Z[0] != '/')
					{
						return OVI.I(I, KVI.I(17324), Z);
					}
					return QVI.I(I, Z);
				}
				return I;
			}
			return Z;
		}

		/// <summary>
		/// Bumps a trailing counter in the file name and keeps the extension. A count that fails to
		/// parse becomes 0, so the next one is 1.
		/// </summary>
		public static string pj(string I)
		{
			string extension = Path.GetExtension(I);
			string text = Path.GetFileNameWithoutExtension(I);
			bool flag = Regex.IsMatch(text, KVI.I(17327));
			if (flag)
			{
				int result = 0;
				string text2 = text;
				char[] obj = NWI.I(1);
				obj[0] = '(';
				string[] array = text2.Split(obj);
				if (SVI.I(array) >= 2)
				{
					string text3 = array[SVI.I(array) - 1];
					char[] obj2 = NWI.I(1);
					obj2[0] = ')';
					int.TryParse(text3.TrimEnd(obj2), out result);
				}
				text = Regex.Replace(text, KVI.I(17348), string.Empty);
				result++;
				text = UXI.I(text, KVI.I(17363), result.ToString(), KVI.I(17366));
			}
			else
			{
				text = QVI.I(text, KVI.I(17369));
			}
			return QVI.I(text, extension);
		}

		/// <summary>
		/// First folder whose title matches exactly or whose NC matches ignoring case; null when
		/// none.
		/// </summary>
		public static DOH I(LMH I, string Z, string AB)
		{
			AOH folders = I.OB;
			foreach (object row in (IEnumerable)folders.PS)
			{
				DOH result = EXI.I(row);
				if (!(string.Compare(((NJH)result).Title, Z) != 0 && string.Compare(AB, ((OJH)result).NC, true) != 0))
				{
					return result;
				}
			}
			return null;
		}

		/// <summary>
		/// Single pass in item order. Each case-insensitive clash bumps the name again through pj.
		/// </summary>
		public static string I(DOH I, string Z)
		{
			string text = Z;
			if (I != null)
			{
				foreach (object row in (IEnumerable)I.IT)
				{
					BOH item = FXI.I(row);
					if (string.Compare(((XIH)item).JC, text, true) == 0)
					{
						text = pj(text);
					}
				}
			}
			return text;
		}

		/// <summary>
		/// The path in folder where a phone's file named name is copied out (AUI packs it from
		/// there); the folder is made when missing.
		/// </summary>
		public static string BackupData(string folder, string name)
		{
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, YTK.I(name, '_'));
		}

		/// <summary>
		/// Like the DOH overload, but the title is also compared ignoring case.
		/// </summary>
		public static SNH po(LMH I, string Z, string AB)
		{
			QNH folders = I.QB;
			foreach (object row in (IEnumerable)folders.PS)
			{
				SNH result = BAJ.I(row);
				if (!(string.Compare(((NJH)result).Title, Z, true) != 0 && string.Compare(AB, ((OJH)result).NC, true) != 0))
				{
					return result;
				}
			}
			return null;
		}

		public static string I(SNH I, string Z)
		{
			string text = Z;
			if (I != null)
			{
				foreach (object row in (IEnumerable)I.IT)
				{
					RNH item = IAJ.I(row);
					if (string.Compare(((XIH)item).JC, text, true) == 0)
					{
						text = pj(text);
					}
				}
			}
			return text;
		}

		/// <summary>
		/// Compares extensions without the dot, on either side (002_A's lists give theirs with it).
		/// The wildcard pattern accepts any extension, and an empty pattern array gives false.
		/// </summary>
		public static bool I(string[] I, string Z)
		{
			string extension = Path.GetExtension(Z).TrimStart('.');
			return Array.Exists(I, pattern => MatchesExtension(pattern, extension));
		}

		private static bool MatchesExtension(string pattern, string extension)
		{
			if (IWI.I(pattern, KVI.I(17376)))
			{
				return true;
			}
			return string.Equals(pattern.TrimStart('.'), extension, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Returns the first free path: the name itself, then numbered names starting at 1.
		/// </summary>
		public static string pn(string I, string Z)
		{
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(Z);
			string extension = Path.GetExtension(Z);
			string text = Path.Combine(I, Z);
			int num = 0;
			while (File.Exists(text))
			{
				num++;
				text = Path.Combine(I, OVI.I(fileNameWithoutExtension, string.Format(KVI.I(17379), num), extension));
			}
			return text;
		}

		/// <summary>
		/// True releases the assertion and false creates one. Each call does nothing when already
		/// in the requested state.
		/// </summary>
		public static void I(bool I)
		{
			if (I)
			{
				if (sleepAssertion != 0)
				{
					JUI.I(sleepAssertion);
					sleepAssertion = 0u;
				}
			}
			else if (sleepAssertion == 0)
			{
				IntPtr assertionId;
				int num = Z(assertionType, assertionLevel, KVI.I(17390), out assertionId);
				if (num == successCode)
				{
					sleepAssertion = (uint)assertionId.ToInt64();
				}
				else
				{
					FUI.I(OAJ.I(KVI.I(17439), num));
				}
			}
		}

		/// <summary>
		/// Reads one IOKit registry property. Returns UWI.I when no service matches, and releases
		/// the service object afterwards.
		/// </summary>
		public static string AB()
		{
			string text = UWI.I;
			string serviceName = KVI.I(17506);
			uint service = I(0u, I(serviceName));
			if (service != 0)
			{
				text = I(service, KVI.I(17551), CFAllocator.Default, 0u);
				Z(service);
				service = 0u;
			}
			return text;
		}

		public static bool Z(string I)
		{
			return true;
		}

		/// <summary>
		/// Only bases 1024 and 1000 are accepted; any other base gives the zero text. Units from
		/// base^2 and base^3 switch format at 100 of that unit; for example, 157286400 with base
		/// 1024 is 150 units of base^2. Values below the base, including negatives, use the last
		/// branch.
		/// </summary>
		internal static string BB(long I, long Z = 1024L)
		{
			if (Z != 1024L && Z != 1000)
			{
				return KVI.I(17596);
			}
			long num = Z;
			long num2 = num * Z;
			long num3 = num2 * Z;
			long num4 = num3 * Z;
			if (I == 0L)
			{
				return KVI.I(17596);
			}
			if (I >= num4)
			{
				return QVI.I(string.Format(KVI.I(17601), (double)I / (double)num4), KVI.I(17618));
			}
			if (I >= num3)
			{
				if (I >= 100 * num3)
				{
					return QVI.I(string.Format(KVI.I(17601), (double)I / (double)num3), KVI.I(17623));
				}
				return QVI.I(string.Format(KVI.I(17628), (double)I / (double)num3), KVI.I(17623));
			}
			if (I >= num2)
			{
				if (I >= 100 * num2)
				{
					return QVI.I(string.Format(KVI.I(17601), (double)I / (double)num2), KVI.I(17647));
				}
				return QVI.I(string.Format(KVI.I(17628), (double)I / (double)num2), KVI.I(17647));
			}
			if (I >= num)
			{
				return QVI.I(string.Format(KVI.I(17601), (double)I / (double)num), KVI.I(17652));
			}
			return QVI.I(string.Format(KVI.I(17601), (double)I), KVI.I(17657));
		}

		/// <summary>
		/// Opens the Info.plist value for this key as a URL when the BYI check passes.
		/// </summary>
		public static void pl(string I)
		{
			NSString value = LAJ.I(NSBundle.MainBundle.ObjectForInfoDictionary(I));
			if (BYI.I(value, AYI.I))
			{
				NSUrl url = new NSUrl(ZXI.I(value));
				if (url != null)
				{
					NSWorkspace.SharedWorkspace.OpenUrl(new NSUrl(ZXI.I(value)));
				}
			}
		}
	}
}
