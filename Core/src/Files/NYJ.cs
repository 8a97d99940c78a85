using System;
using System.IO;

namespace A
{
	/// <summary>
	/// The copies between a source (ZYJ) and a target (VYJ): I makes the task that copies the one into
	/// the other (not started), Dispose frees a source that holds something.
	/// </summary>
	public static class NYJ
	{
		public static RLK I(ZYJ source, VYJ target, BKK callback, object state)
		{
			return new RLK(delegate(RLK task, object unused)
			{
				using (Stream from = source.PB(FileOptions.None))
				using (Stream to = target.QB(FileOptions.None))
				{
					from.CopyTo(to);
				}
				return true;
			}, null, callback, state);
		}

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
