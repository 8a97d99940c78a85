namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Syromex.iTunes;

    public static class PUG
    {
        internal static List<int> WrongHohm = new List<int>();
        private static TraceListener _TraceListener;
        private static Dictionary<string, int> _TagTypes;

        /// <summary>
        /// Clears previously noted unknown kinds and sends trace output to a file in the temp
        /// folder, flushing after every write.
        /// </summary>
        public static void StartTrace()
        {
            WrongHohm.Clear();
            _TraceListener = new OUG(Path.Combine(Path.GetTempPath(), SVG.I(1671)));
            _TraceListener.TraceOutputOptions |= TraceOptions.DateTime;
            Trace.AutoFlush = true;
            Trace.Listeners.Add(_TraceListener);
        }

        /// <summary>
        /// The listener is removed before it is disposed, so no trace write goes to a closed
        /// listener.
        /// </summary>
        public static void StopTrace()
        {
            Trace.Listeners.Remove(_TraceListener);
            _TraceListener.Dispose();
        }

        /// <summary>
        /// Only blocks carrying the first tag of the table are examined. A kind not defined in
        /// HohmKind is added to WrongHohm once.
        /// </summary>
        public static void CheckHohm(string file, GUG it, GTG cr)
        {
            LUG g = it as LUG;
            if ((g != null) && (g.Tag == SVG.I(92)))
            {
                PTG hohm = new PTG(g, cr);
                bool found = false;
                foreach (HohmKind kind in typeof(HohmKind).GetEnumValues())
                {
                    if (kind == hohm.Kind)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found && !WrongHohm.Contains((int) hohm.Kind))
                {
                    WrongHohm.Add((int) hohm.Kind);
                }
            }
        }

        public static GUG ReadItem(BinaryReader r, long size)
        {
            GUG nug = null;
            string str = OVG.I(r);
            if (str != null)
            {
                // The tag table is built on first use. Kind 0 tags become nested blocks and kind 1
                // tags become HUG items.
                if (_TagTypes == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(15) {
                        { 
                            SVG.I(92), 0
                        },
                        { 
                            SVG.I(1688), 0
                        },
                        { 
                            SVG.I(1697), 0
                        },
                        { 
                            SVG.I(1706), 0
                        },
                        { 
                            SVG.I(1715), 0
                        },
                        { 
                            SVG.I(1724), 0
                        },
                        { 
                            SVG.I(1733), 0
                        },
                        { 
                            SVG.I(1742), 1
                        },
                        { 
                            SVG.I(1751), 1
                        },
                        { 
                            SVG.I(1760), 1
                        },
                        { 
                            SVG.I(1769), 1
                        },
                        { 
                            SVG.I(1778), 1
                        },
                        { 
                            SVG.I(1787), 1
                        },
                        { 
                            SVG.I(1796), 1
                        },
                        { 
                            SVG.I(1805), 1
                        }
                    };
                    _TagTypes = dictionary;
                }
                int num;
                if (_TagTypes.TryGetValue(str, out num))
                {
                    if (num == 0)
                    {
                        LUG chunk = new LUG();
                        chunk.Tag = str;
                        nug = chunk;
                    }
                    else if (num == 1)
                    {
                        HUG hohm = new HUG();
                        hohm.Tag = str;
                        nug = hohm;
                    }
                }
            }
            // An unknown tag is stepped back over its 4 bytes, so the raw item's data starts at
            // the tag and takes up to the whole size.
            if (nug == null)
            {
                r.BaseStream.Position -= 4L;
                nug = new MUG();
            }
            if (nug != null)
            {
                nug.Read(r, (int) size);
            }
            return nug;
        }

        public static LUG ReadChunk(BinaryReader r, long size)
        {
            string str = OVG.I(r);
            LUG g = new LUG();
            g.Tag = str;
            g.Read(r, size);
            return g;
        }

        /// <summary>
        /// Reads one top-level block, leaving its children as unread placeholders.
        /// </summary>
        public static LUG ReadChunkShallow(BinaryReader r, long size)
        {
            string str = OVG.I(r);
            LUG g = new LUG();
            g.Tag = str;
            g.ReadShallow(r, size);
            return g;
        }

        public static bool WriteItem(BinaryWriter w, GUG it)
        {
            return it.Write(w);
        }

        /// <summary>
        /// NUG.Read does not move the stream, so the reader stays at the start of the span.
        /// </summary>
        internal static GUG ReadPlaceholder(BinaryReader r, long size)
        {
            NUG nug = new NUG();
            nug.Read(r, size);
            return nug;
        }

        internal class OUG : TextWriterTraceListener
        {
            public OUG(string file) : base(file)
            {
            }

            public override void WriteLine(string message)
            {
                // Only WriteLine gets the local time prefix. Write passes text through unchanged.
                if ((this.TraceOutputOptions & TraceOptions.DateTime) == TraceOptions.DateTime)
                {
                    base.Write(DateTime.Now.ToString());
                    base.Write(SVG.I(1814));
                }
                base.WriteLine(message);
            }
        }
    }
}
