namespace A {

	public class Playlist : JTG {
		/// <summary>
		/// Mirrors the item child chunks of a playlist chunk. maxId and maxPosition hold the
		/// highest values seen, so new items get the next number after them.
		/// </summary>
		public class PlaylistItemCollection : System.Collections.ICollection, System.Collections.IEnumerable {
			private LUG chunk;
			private System.Collections.ArrayList items;
			private int maxId;
			private int maxPosition;
			private GTG byteOrder;

			internal PlaylistItemCollection(LUG chunk, GTG byteOrder) {
				items = new System.Collections.ArrayList();
				this.byteOrder = byteOrder;
				this.chunk = chunk;
				GUG child;
				System.Collections.IEnumerator enumerator = chunk.Childs.GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						child = WVG.I(enumerator.Current);
						if (XVG.I(child) != null) {
							LUG childChunk = YVG.I(child);
							// Only children with this tag become items. All other children stay in
							// the chunk and are not listed.
							if (ZVG.I(childChunk.Tag, SVG.I(1697))) {
								PlaylistItem item = new PlaylistItem((GUG)childChunk, byteOrder);
								int index = items.Add((object)item);
								Register(item);
							}
						}
					}
				} finally {
					System.IDisposable disposable;
					if ((disposable = CWG.I(enumerator)) != null) {
						disposable.Dispose();
					}
				}

				// Both handlers rewrite the count stored at offset 4 whenever the child list
				// changes.
				chunk.OnAdd += new JUG(OnChildrenChanged);
				chunk.OnRemove += new JUG(OnChildrenChanged);
			}

			private void OnChildrenChanged(object sender, IUG args) {
				// The value written is items.Count, not a count of child chunks. Insert and Remove
				// change items before the child list, so the count already includes that change.
				ITG.I(chunk.Data, 4, items.Count, byteOrder);
			}

			/// <summary>
			/// Removing an item never lowers these maxima, so a removed item's id or position is
			/// not handed out again.
			/// </summary>
			protected void Register(PlaylistItem item) {
				maxId = System.Math.Max(item.Id, maxId);
				maxPosition = System.Math.Max(item.Position, maxPosition);
			}

			protected void OnItemRemoved(PlaylistItem item) {
			}

			public PlaylistItem Add(int trackId) {
				// With existing ids 3 and 7, the new id is 8. Position works the same way. An
				// empty title leaves Flags untouched in the constructor, so it ends as 0.
				PlaylistItem item = new PlaylistItem(maxId + 1, OVG.I(), trackId, maxPosition + 1, string.Empty, byteOrder);
				item.Flags = 0;
				Insert(item);
				return item;
			}

			public PlaylistItem Add(int trackId, string title) {
				PlaylistItem item = new PlaylistItem(maxId + 1, OVG.I(), trackId, maxPosition + 1, title, byteOrder);
				// This runs after the constructor, where a non-empty title set Flags to 16777216.
				// The 257 written here is the value that stays.
				item.Flags = 257;
				Insert(item);
				return item;
			}

			private void Insert(PlaylistItem item) {
				int index = items.Add((object)item);
				bool added = chunk.Childs.Add(item.Chunk);
				Register(item);
			}

			public bool Contains(int trackId) {
				return !((object)FindByTrackId(trackId) == (object)FYG.I);
			}

			/// <summary>
			/// Returns the first match or null. Add does not reject a track id that is already
			/// present, so later duplicates are never returned here.
			/// </summary>
			public PlaylistItem FindByTrackId(int trackId) {
				PlaylistItem item;
				System.Collections.IEnumerator enumerator = items.GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						item = EYG.I(enumerator.Current);
						if (item.TrackId == trackId) {
							return item;
						}
					}
				} finally {
					System.IDisposable disposable;
					if ((disposable = CWG.I(enumerator)) != null) {
						disposable.Dispose();
					}
				}

				return null;
			}

			public PlaylistItem FindById(int id) {
				PlaylistItem item;
				System.Collections.IEnumerator enumerator = items.GetEnumerator();
				try {
					while (enumerator.MoveNext()) {
						item = EYG.I(enumerator.Current);
						if (item.Id == id) {
							return item;
						}
					}
				} finally {
					System.IDisposable disposable;
					if ((disposable = CWG.I(enumerator)) != null) {
						disposable.Dispose();
					}
				}

				return null;
			}

			/// <summary>
			/// Removes only the first item with this track id. Returns false when there is none.
			/// </summary>
			public bool RemoveByTrackId(int trackId) {
				return Remove(FindByTrackId(trackId));
			}

			/// <summary>
			/// Returns false only for null. An item that is not in this collection still returns
			/// true.
			/// </summary>
			public bool Remove(PlaylistItem item) {
				if (item != null) {
					items.Remove((object)item);
					chunk.Childs.Remove(item.Chunk);
					return true;
				}

				return false;
			}

			public bool RemoveAt(int index) {
				// The range is checked first, so a bad index throws before any chunk is touched.
				if (index < 0 || index >= items.Count) {
					throw new System.ArgumentOutOfRangeException();
				}

				PlaylistItem item = EYG.I(items[index]);
				return Remove(item);
			}

			public System.Collections.IEnumerator GetEnumerator() {
				return ((System.Collections.IEnumerable)items).GetEnumerator();
			}

			public PlaylistItem this[int index] {
				get {
					return EYG.I(items[index]);
				}
			}

			public void CopyTo(System.Array array, int index) {
				((System.Collections.ICollection)items).CopyTo(array, index);
			}

			public int Count {
				get {
					return items.Count;
				}
			}

			public bool IsSynchronized {
				get {
					return ((System.Collections.ICollection)items).IsSynchronized;
				}
			}

			public object SyncRoot {
				get {
					return ((System.Collections.ICollection)items).SyncRoot;
				}
			}
		}

		private LUG chunk;
		private Playlist.PlaylistItemCollection items;
		private MTG hohms;
		private UTG subscription;
		private GTG byteOrder;
		private byte[] defaultSmartInfo;

		/// <summary>
		/// Wraps a playlist block read from a library; the last argument is not needed here.
		/// </summary>
		internal Playlist(GUG parent, GTG byteOrder, int length) {
			this.byteOrder = byteOrder;
			chunk = LibraryDatabase.GetContent(parent, SVG.I(1706));
			hohms = new MTG(chunk, byteOrder);
			items = new Playlist.PlaylistItemCollection(chunk, byteOrder);
		}

		/// <summary>
		/// A new, empty playlist block of the given data length, with its id and title.
		/// </summary>
		internal Playlist(ulong persistentId, string title, GTG byteOrder, int length) {
			this.byteOrder = byteOrder;
			chunk = new LUG(SVG.I(1706), UVG.I(length));
			hohms = new MTG(chunk, byteOrder);
			items = new Playlist.PlaylistItemCollection(chunk, byteOrder);
			PersistentId = persistentId;
			Title = title;
		}

		/// <summary>
		/// value must not be null, because ToString is called on it.
		/// </summary>
		private void AppendElement(System.Xml.XmlElement parent, string name, object value) {
			System.Xml.XmlElement element = parent.OwnerDocument.CreateElement(name);
			System.Xml.XmlNode appended = parent.AppendChild((System.Xml.XmlNode)element);
			element.InnerText = value.ToString();
		}

		public bool HasHohm(Syromex.iTunes.HohmKind kind) {
			return hohms.eo(kind);
		}

		public int Field0 {
			get {
				return HTG.ef(chunk.Data, 0, byteOrder);
			}
		}

		/// <summary>
		/// The item collection rewrites this from its own count whenever children change, so a
		/// value set here may be replaced.
		/// </summary>
		public int ItemCount {
			get {
				return HTG.ef(chunk.Data, 4, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 4, value, byteOrder);
			}
		}

		internal short Field8 {
			get {
				return HTG.ee(chunk.Data, 8, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 8, value, byteOrder);
			}
		}

		/// <summary>
		/// Any nonzero byte at offset 10 marks the master playlist, and Kind checks it before
		/// anything else.
		/// </summary>
		public bool IsMaster {
			get {
				return chunk.Data[10] > 0;
			}
		}

		internal byte Field11 {
			get {
				return chunk.Data[11];
			}
			set {
				chunk.Data[11] = value;
			}
		}

		internal int Field12 {
			get {
				return HTG.ef(chunk.Data, 12, byteOrder);
			}
			set {
				ITG.I(chunk.Data, 12, value, byteOrder);
			}
		}

		public System.DateTime CreatedDate {
			get {
				return RecordHelper.ReadLocalDate(chunk.Data, 16, byteOrder);
			}
			set {
				RecordHelper.WriteLocalDate(chunk.Data, 16, value, byteOrder);
			}
		}

		/// <summary>
		/// These string fields have a fixed width. This one covers bytes 20 to 427 and ends where
		/// PersistentId starts at 428.
		/// </summary>
		internal string Field20 {
			get {
				return ReadString(20, 408);
			}
			set {
				WriteString(20, 408, value);
			}
		}

		public ulong PersistentId {
			get {
				return HTG.ek(chunk.Data, 428, byteOrder);
			}
			private set {
				ITG.I(chunk.Data, 428, value, byteOrder);
			}
		}

		public string PersistentIdHex {
			get {
				return PersistentId.ToString(SVG.I(1830));
			}
		}

		/// <summary>
		/// Covers bytes 436 to 556 and ends where the kind byte at 557 starts.
		/// </summary>
		internal string Field436 {
			get {
				return ReadString(436, 121);
			}
			set {
				WriteString(436, 121, value);
			}
		}

		public byte DistinguishedKind {
			get {
				// Byte 558 is used only when byte 557 is zero.
				byte kind = chunk.Data[557];
				if (kind == 0) {
					kind = chunk.Data[558];
				}

				return kind;
			}
		}

		/// <summary>
		/// Covers bytes 559 to 615, just before ModifiedDate at 616.
		/// </summary>
		internal string Field559 {
			get {
				return ReadString(559, 57);
			}
			set {
				WriteString(559, 57, value);
			}
		}

		public System.DateTime ModifiedDate {
			get {
				return RecordHelper.ReadLocalDate(chunk.Data, 616, byteOrder);
			}
			set {
				RecordHelper.WriteLocalDate(chunk.Data, 616, value, byteOrder);
			}
		}

		public string Trailer {
			get {
				// The width runs from 620 to the value GWG.I gives for the chunk data. With 700,
				// the field is 80 bytes.
				return ReadString(620, (int)GWG.I(chunk.Data) - 620);
			}
			set {
				WriteString(620, (int)GWG.I(chunk.Data) - 620, value);
			}
		}

		/// <summary>
		/// Checks run in this order: master first, then kind 0 with smart criteria longer than 0,
		/// then 200 and above, then 1 to 199. Kind 0 without criteria falls through to CB.
		/// </summary>
		public DVG Kind {
			get {
				int kind = DistinguishedKind;
				if (IsMaster) {
					return DVG.I;
				}

				if (kind == 0) {
					if (null != SmartCriteria && (int)GWG.I(SmartCriteria) > 0) {
						return DVG.BB;
					}
				}

				if (kind >= 200) {
					return DVG.AB;
				}

				if (kind > 0 && kind < 200) {
					return DVG.Z;
				}

				return DVG.CB;
			}
		}

		private string ReadString(int offset, int length) {
			return OVG.I(chunk.Data, offset, length);
		}

		private void WriteString(int offset, int length, string value) {
			byte[] data = OVG.Z(value);
			// The encoded value must be exactly length bytes or the call throws. Because the check
			// comes before the copy, nothing is written on failure.
			if ((int)GWG.I(data) != length) {
				throw new System.InvalidOperationException();
			}

			System.Array.Copy((System.Array)data, 0, (System.Array)chunk.Data, offset, length);
		}

		public string Title {
			get {
				return hohms.en(Syromex.iTunes.HohmKind.PlaylistTitle);
			}
			set {
				hohms.CB(Syromex.iTunes.HohmKind.PlaylistTitle, value);
			}
		}

		public byte[] SmartCriteria {
			get {
				return hohms.ep(Syromex.iTunes.HohmKind.SmartCriteria);
			}
			// Setting the criteria always resets SmartInfo to defaultSmartInfo as well.
			set {
				hohms.CB(Syromex.iTunes.HohmKind.SmartCriteria, value);
				hohms.CB(Syromex.iTunes.HohmKind.SmartInfo, defaultSmartInfo);
			}
		}

		public byte[] SmartInfo {
			get {
				return hohms.ep(Syromex.iTunes.HohmKind.SmartInfo);
			}
			set {
			}
		}

		public byte[] SubscriptionData {
			get {
				return hohms.ep(Syromex.iTunes.HohmKind.Subscription);
			}
			set {
				hohms.CB(Syromex.iTunes.HohmKind.Subscription, value);
			}
		}

		/// <summary>
		/// Parsed on first access only. The first child of the subscription hohm is read before it
		/// is removed at index 0 and the wrapper is added. Any exception stores DYG.I instead.
		/// </summary>
		public UTG Subscription {
			get {
				if (subscription == null) {
					try {
						NTG hohm = hohms.BB(Syromex.iTunes.HohmKind.Subscription);
						MUG data = FWG.I(YVG.I(hohm.Block).Childs[0]);
						subscription = new UTG(data.Data, GTG.Z);
						SubscriptionChunk feed = new SubscriptionChunk(subscription, data.AtPosition, GTG.Z);
						YVG.I(hohm.Block).Childs.RemoveAt(0);
						bool added = YVG.I(hohm.Block).Childs.Add((GUG)feed);
					} catch (System.Exception) {
						subscription = DYG.I;
					}
				}

				return subscription;
			}
		}

		public Playlist.PlaylistItemCollection Items {
			get {
				return items;
			}
		}

		public GUG Block {
			get {
				return chunk;
			}
		}

		public MTG Hohms {
			get {
				return hohms;
			}
		}

		/// <summary>
		/// Equality compares only PersistentId.
		/// </summary>
		public override bool Equals(object obj) {
			Playlist other = CYG.I(obj);
			if (other != null) {
				if (other.PersistentId == PersistentId) {
					return true;
				}

				return false;
			}

			return false;
		}

		public override int GetHashCode() {
			return PersistentId.GetHashCode();
		}
	}
}
