using System;
using System.IO;

namespace A
{
	/// <summary>
	/// The copies between a source (ZYJ) and a target (VYJ): I makes the task that copies the one into
	/// the other (not started), reporting its progress; Dispose frees a source that
	/// holds something.
	/// </summary>
	public static class NYJ
	{
		public static RLK I(ZYJ source, VYJ target, BKK callback, object state)
		{
			return new RLK(delegate(RLK task, object unused)
			{
				long length = source.Length;
				using (Stream input = source.PB(FileOptions.None))
				using (Stream output = target.QB(FileOptions.None))
				{
					byte[] buffer = new byte[65536];
					long copied = 0;
					int read;
					while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
					{
						if (task.QB)
						{
							return false;
						}
						output.Write(buffer, 0, read);
						copied += read;
						task.LC(length == 0 ? 100 : (int)(copied * 100 / length));
					}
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
