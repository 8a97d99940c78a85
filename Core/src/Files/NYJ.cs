using System;

namespace A
{
	/// <summary>The copies between a source (ZYJ) and a target (VYJ): Dispose frees a source that holds something.</summary>
	public static class NYJ
	{
		public static void Dispose(ZYJ source)
		{
			IDisposable disposable = source as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
	}
}
