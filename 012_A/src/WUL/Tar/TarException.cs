using System;

namespace WUL.Tar
{
	/// <summary>A tar archive that cannot be read or written as asked (TarInputStream, TarOutputStream).</summary>
	public class TarException : Exception
	{
		public TarException(string message)
			: base(message)
		{
		}
	}

	/// <summary>A header that is not a tar header (TarInputStream.GetNextEntry).</summary>
	public class InvalidHeaderException : TarException
	{
		public InvalidHeaderException(string message)
			: base(message)
		{
		}
	}
}
