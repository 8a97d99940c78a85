using System;

namespace A
{
	public static class RUI
	{
		private static QUI provider;

		static RUI()
		{
		}

		public static void I(QUI I)
		{
			provider = I;
		}

		/// <summary>
		/// Without a registered provider, returns false with AB set to UtcNow.
		/// </summary>
		public static bool I(DateTime I, string Z, out DateTime AB)
		{
			AB = DateTime.UtcNow;
			if (provider != null)
			{
				return provider.I(I, Z, out AB);
			}
			return false;
		}
	}
}
