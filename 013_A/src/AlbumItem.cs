namespace A
{
    using Syromex.iTunes;

    /// <summary>
    /// One album record: fixed-offset fields in block.FB and name and artist tags in strings.
    /// </summary>
    public class AlbumItem : JTG
    {
        private LUG block;
        private GTG endian;
        private MTG strings;

        internal AlbumItem(GUG parent, GTG endian, int index)
        {
            this.endian = endian;
            this.block = LibraryDatabase.GetContent(parent, SVG.I(1724));
            this.strings = new MTG(this.block, endian);
        }

        internal AlbumItem(int id, ulong persistentId, ulong relatedPersistentId, string name, GTG endian, string albumArtist, string artist, string feedUrl, int length)
        {
            this.endian = endian;
            byte[] bytes = UVG.I(length);
            this.block = new LUG(SVG.I(1724), bytes);
            this.strings = new MTG(this.block, endian);
            this.Id = id;
            this.Name = name;
            this.PersistentId = persistentId;
            this.RelatedPersistentId = relatedPersistentId;
            this.AlbumArtist = albumArtist;
            this.Artist = artist;
            this.FeedUrl = feedUrl;
        }

        public int Field0
        {
            get
            {
                return HTG.ef(this.block.Data, 0, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 0, value, this.endian);
            }
        }

        public int Id
        {
            get
            {
                return HTG.ef(this.block.Data, 4, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 4, value, this.endian);
            }
        }

        public string PersistentIdHex
        {
            get
            {
                ulong pid = this.PersistentId;
                return pid.ToString(SVG.I(1830));
            }
        }

        public ulong PersistentId
        {
            get
            {
                return HTG.ek(this.block.Data, 8, this.endian);
            }
            private set
            {
                ITG.I(this.block.Data, 8, value, this.endian);
            }
        }

        /// <summary>
        /// Byte 16 values 2, 3 and 6 map to LVG.I, LVG.Z and LVG.AB. Any other byte reads as
        /// LVG.BB. The setter stores the enum's numeric value directly.
        /// </summary>
        public LVG Kind
        {
            get
            {
                switch (this.block.Data[0x10])
                {
                    case 2:
                        return LVG.I;

                    case 3:
                        return LVG.Z;

                    case 6:
                        return LVG.AB;
                }
                return LVG.BB;
            }
            set
            {
                this.block.Data[0x10] = (byte)value;
            }
        }

        public byte Byte17
        {
            get
            {
                return this.block.Data[0x11];
            }
            set
            {
                this.block.Data[0x11] = value;
            }
        }

        public short Short18
        {
            get
            {
                return HTG.ee(this.block.Data, 0x12, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 0x12, value, this.endian);
            }
        }

        /// <summary>
        /// Eight bytes at offsets 20 to 27, just before Byte28 and Byte29.
        /// </summary>
        public ulong RelatedPersistentId
        {
            get
            {
                return HTG.ek(this.block.Data, 20, this.endian);
            }
            set
            {
                ITG.I(this.block.Data, 20, value, this.endian);
            }
        }

        public byte Byte28
        {
            get
            {
                return this.block.Data[0x1c];
            }
            set
            {
                this.block.Data[0x1c] = value;
            }
        }

        public byte Byte29
        {
            get
            {
                return this.block.Data[0x1d];
            }
            set
            {
                this.block.Data[0x1d] = value;
            }
        }

        public string Name
        {
            get
            {
                return this.strings.en(Syromex.iTunes.HohmKind.AlbumName);
            }
            set
            {
                this.strings.CB(Syromex.iTunes.HohmKind.AlbumName, value);
            }
        }

        public string AlbumArtist
        {
            get
            {
                return this.strings.en(Syromex.iTunes.HohmKind.AlbumNodeArtist);
            }
            set
            {
                this.strings.CB(Syromex.iTunes.HohmKind.AlbumNodeArtist, value);
            }
        }

        public string Artist
        {
            get
            {
                return this.strings.en(Syromex.iTunes.HohmKind.AlbumNodeArtist2);
            }
            set
            {
                this.strings.CB(Syromex.iTunes.HohmKind.AlbumNodeArtist2, value);
            }
        }

        public string FeedUrl
        {
            get
            {
                return this.strings.en(Syromex.iTunes.HohmKind.AlbumFeedURL);
            }
            set
            {
                this.strings.CB(Syromex.iTunes.HohmKind.AlbumFeedURL, value);
            }
        }

        public GUG Block
        {
            get
            {
                return this.block;
            }
        }

        public MTG Strings
        {
            get
            {
                return this.strings;
            }
        }
    }
}
