using System.IO;

namespace A {

	/// <summary>
	/// Stands in as a child chunk so the parsed subscription reads and writes itself in place.
	/// </summary>
	public class SubscriptionChunk : GUG {
		private UTG subscription;
		private GTG byteOrder;
		private long position;

		public SubscriptionChunk(UTG subscription, long position, GTG byteOrder) {
			this.byteOrder = byteOrder;
			this.position = position;
			this.subscription = subscription;
		}

		public bool Read(BinaryReader reader, long length) {
			// Both directions wrap the caller's underlying stream and use the byte order given at
			// construction.
			HTG input = new HTG(reader.BaseStream, byteOrder);
			return subscription.Populate((BinaryReader)input, length, byteOrder);
		}

		public bool Write(BinaryWriter writer) {
			ITG output = new ITG(writer.BaseStream, byteOrder);
			return subscription.Save((BinaryWriter)output);
		}

		public long AtPosition {
			get {
				return position;
			}
		}

		public int Size {
			get {
				return subscription.Size;
			}
		}

		internal UTG Subscription {
			get {
				return subscription;
			}
		}
	}
}
