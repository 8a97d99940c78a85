namespace A {

	public class PlaylistItem {
		private LUG chunk;
		private MTG hohms;
		private GTG byteOrder;

		public PlaylistItem(GUG chunk, GTG byteOrder) {
			this.byteOrder = byteOrder;
			this.chunk = LibraryDatabase.GetContent(chunk, SVG.I(1697));
			hohms = new MTG(this.chunk, byteOrder);
		}

		public PlaylistItem(int id, ulong persistentId, int trackId, int position, string title, GTG byteOrder) {
			this.byteOrder = byteOrder;
			// 72 bytes: the last field, Field68, ends at 72.
			byte[] data = UVG.I(72);
			chunk = new LUG(SVG.I(1697), data);
			// hohms must exist before Title is assigned, because the Title setter writes through
			// it.
			hohms = new MTG(chunk, byteOrder);
			this.Id = id;
			this.PersistentId = persistentId;
			this.TrackId = trackId;
			this.Position = position;
			// Title is set last. A non-empty title overwrites Flags with 16777216, and callers may
			// replace that afterwards.
			this.Title = title;
		}

		private string ReadString(int offset, int length) {
			return OVG.I(chunk.Data, offset, length);
		}

		private void WriteString(int offset, int length, string value) {
			byte[] data = OVG.Z(value);
			// The encoded value must be exactly length bytes or the call throws before any copy.
			if ((int)GWG.I(data) != length) {
				throw new System.InvalidOperationException();
			}

			System.Array.Copy((System.Array)data, 0, (System.Array)chunk.Data, offset, length);
		}

		public int Field0 {
			get {
				return HTG.ef(chunk.Data, 0, byteOrder);
			}
			private set {
				ITG.I(chunk.Data, 0, value, byteOrder);
			}
		}

		public int Id {
			get {
				return HTG.ef(chunk.Data, 4, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 4, value, byteOrder);
			}
		}

		public int Field8 {
			get {
				return HTG.ef(chunk.Data, 8, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 8, value, byteOrder);
			}
		}

		public int TrackId {
			get {
				return HTG.ef(chunk.Data, 12, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 12, value, byteOrder);
			}
		}

		internal int Flags {
			get {
				return HTG.ef(chunk.Data, 16, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 16, value, byteOrder);
			}
		}

		public int Position {
			get {
				return HTG.ef(chunk.Data, 20, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 20, value, byteOrder);
			}
		}

		internal int Field24 {
			get {
				return HTG.ef(chunk.Data, 24, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 24, value, byteOrder);
			}
		}

		/// <summary>
		/// Covers bytes 28 to 55 and ends where the 8-byte PersistentId starts at 56.
		/// </summary>
		internal string Field28 {
			get {
				return ReadString(28, 28);
			}
			set {
				WriteString(28, 28, value);
			}
		}

		public ulong PersistentId {
			get {
				return HTG.ek(chunk.Data, 56, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 56, value, byteOrder);
			}
		}

		internal int Field64 {
			get {
				return HTG.ef(chunk.Data, 64, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 64, value, byteOrder);
			}
		}

		internal int Field68 {
			get {
				return HTG.ef(chunk.Data, 68, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 68, value, byteOrder);
			}
		}

		public GUG Chunk {
			get {
				return chunk;
			}
		}

		public string Title {
			get {
				return hohms.en(Syromex.iTunes.HohmKind.PlaylistItemTitle);
			}
			set {
				// A null or empty title leaves Flags unchanged but is still passed to hohms.
				if (!(string.IsNullOrEmpty(value))) {
					Flags = 16777216;
				}

				hohms.CB(Syromex.iTunes.HohmKind.PlaylistItemTitle, value);
			}
		}

		public MTG Hohms {
			get {
				return hohms;
			}
		}
	}
}
