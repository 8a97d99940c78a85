using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// Holds at most one observer, retained while registered.
	/// </summary>
	public class GUI
	{
		private static EKE observer;

		private static bool registered;

		private GUI()
		{
		}

		public static void I(EKE I)
		{
			if (I != null)
			{
				// Retain keeps the native object alive while it is held here.
				EKE retained = KAJ.I(((NSObject)I).Retain());
				if (registered)
				{
					((NSObject)observer).Release();
				}
				observer = retained;
				registered = true;
			}
		}

		public static void I()
		{
			if (registered)
			{
				((NSObject)observer).Release();
				// JAJ.I marks the slot as empty.
				observer = JAJ.I;
			}
			registered = false;
		}

		private static bool IsRegistered()
		{
			// Calls are forwarded only while registered and the slot is not empty.
			return registered && (object)observer != (object)JAJ.I;
		}

		public static void Z(string I, string Z)
		{
			if (IsRegistered())
			{
				observer.I(I, Z);
			}
		}

		public static void AB(string I, string Z)
		{
			if (IsRegistered())
			{
				observer.AB(I, Z);
			}
		}

		public static void BB(string I, string Z)
		{
			if (IsRegistered())
			{
				// Forwards to the observer's Z.
				observer.Z(I, Z);
			}
		}
	}
}
