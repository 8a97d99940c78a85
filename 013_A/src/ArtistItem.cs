namespace A
{
    using System;
    using Syromex.iTunes;

    /// <summary>
    /// One artist record. The persistent id sits at offset 8 here, not 116 as in a track.
    /// </summary>
    public class ArtistItem : JTG
    {
        private LUG block;
        private MTG strings;
        private GTG endian;

        public ArtistItem(GUG parent, GTG endian, int index)
        {
            this.endian = endian;
            this.block = LibraryDatabase.GetContent(parent, SVG.I(1733));
            this.strings = new MTG(this.block, endian);
        }

        /// <summary>
        /// A new artist record always starts with Type 2.
        /// </summary>
        internal ArtistItem(int id, ulong persistentId, string name, GTG endian, int length)
        {
            this.endian = endian;
            byte[] bytes = UVG.I(length);
            this.block = new LUG(SVG.I(1733), bytes);
            this.strings = new MTG(this.block, endian);
            this.Id = id;
            this.PersistentId = persistentId;
            this.Name = name;
            this.Type = 2;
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

        public string PersistentIdHex
        {
            get
            {
                ulong pid = this.PersistentId;
                return pid.ToString(SVG.I(1830));
            }
        }

        /// <summary>
        /// A single byte at offset 16.
        /// </summary>
        public byte Type
        {
            get
            {
                return this.block.Data[0x10];
            }
            private set
            {
                this.block.Data[0x10] = value;
            }
        }

        public string Name
        {
            get
            {
                return this.strings.en(Syromex.iTunes.HohmKind.ArtisName);
            }
            set
            {
                this.strings.CB(Syromex.iTunes.HohmKind.ArtisName, value);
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
