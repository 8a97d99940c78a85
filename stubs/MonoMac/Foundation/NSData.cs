// Stands in for MonoMac.Foundation.NSData: a block of bytes (a property list's data).
namespace MonoMac.Foundation
{
	public class NSData : NSObject
	{
		internal readonly byte[] Bytes;

		internal NSData(byte[] bytes)
		{
			Bytes = bytes;
		}

		public uint Length {
			get { return (uint)Bytes.Length; }
		}
	}
}
