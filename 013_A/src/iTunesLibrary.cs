using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
using System.Text;

[assembly: AssemblyVersion("3.0.0.0")]



namespace A
{
    public static class STG
    {
        /// <summary>
        /// Unix timestamp of 2001-01-01 00:00:00 UTC
        /// </summary>
        public static long z = 978307200;
        /// <summary>
        /// Converts a Unix timestamp into seconds since 2001-01-01
        /// </summary>
        /// <param name="IInput"></param>
        /// <returns></returns>
        public static long I(long IInput) { return IInput - z; }
        /// <summary>
        /// Converts seconds since 2001-01-01 into a Unix timestamp
        /// </summary>
        /// <param name="IInput"></param>
        /// <returns></returns>
        public static long Z(long IInput) { return IInput + z; }
        /// <summary>
        /// Creates a DateTime object from the number of second from 2001-01-01 00:00:00
        /// </summary>
        /// <param name="IMacTimeSeconds"></param>
        /// <returns></returns>
        public static DateTime I(Double IMacTimeSeconds)
        {
            DateTime MacTime = new DateTime(2001, 1, 1, 0, 0, 0);
            return MacTime.AddSeconds(IMacTimeSeconds);
        }
        /// <summary>
        /// Computes the number of seconds of the given DateTime obj minus 2001-01-01 00:00:00
        /// </summary>
        /// <param name="IDateTime"></param>
        /// <returns></returns>
        public static Double Z(DateTime IDateTime)
        {
            DateTime MacTime = new DateTime(2001, 1, 1, 0, 0, 0);

            return Math.Floor(IDateTime.Subtract(MacTime).TotalSeconds);

        }
    }
    public class UTG
    {
        XTG headerDescriptor;

        TTG tracks;


        GTG encodingType;

        /// <summary>
        /// creates a new instance; you should then set up
        /// the Tracks property
        /// </summary>
        /// <param name="NMIEncoding"></param>
        public UTG(GTG NMIEncoding)
        {
            this.encodingType = NMIEncoding;
            tracks = new TTG(NMIEncoding);

            this.headerDescriptor = new XTG(SVG.I(1298), NMIEncoding);

            XTG fd = new XTG(SVG.I(1307), NMIEncoding);
            bool ok = this.headerDescriptor.AB.I(fd);

        }

        /// <summary>
        /// decodes the input bytes into appropiate internal structures
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="NMIEncoding"></param>
        public UTG(byte[] bytes, GTG NMIEncoding)
        {
            this.encodingType = NMIEncoding;
            tracks = new TTG(NMIEncoding);

            using (MemoryStream ms = new MemoryStream(bytes))
            {
                using (HTG br = new HTG(ms, NMIEncoding))
                {
                    bool ok = this.Populate(br, (int)GWG.I(bytes), NMIEncoding);
                }
            }
        }

        /// <summary>
        /// constructs the library by parsing byte data in file
        /// </summary>
        /// <param name="br"></param>
        /// <param name="defaultLength"></param>
        public bool Populate(BinaryReader br, long defaultLength, GTG NMIEncoding)
        {
            int bytesFetched = 0;

            this.headerDescriptor = GXG.I(WTG.I(br, NMIEncoding));    //  parent always fetched by default
            bytesFetched += (this.headerDescriptor.IB + this.headerDescriptor.DB);

            bool ok = this.tracks.Populate(br, (int)defaultLength - bytesFetched, NMIEncoding);

            return true;
        }



        /// <summary>
        /// saves all Track data to disk
        /// </summary>
        /// <param name="bw"></param>
        public bool Save(BinaryWriter bw)
        {
            return (this.headerDescriptor.FB(bw) && this.tracks.Save(bw));
        }

        /// <summary>
        /// retrieves the header desciptor, which should have its first
        /// child descriptor set to the folder
        /// </summary>
        public XTG HDFM
        {
            get { return headerDescriptor; }
        }

        /// <summary>
        /// retrieves a TTG helper class that has a set of base methods
        /// to add/remove tracks
        /// </summary>
        public TTG Tracks
        {
            get { return tracks; }
        }



        /// <summary>
        /// Returns the number of bytes this object serializes in disk
        /// </summary>
        internal int Size
        {
            get
            {
                int z = headerDescriptor.IB + headerDescriptor.DB;

                foreach (VTG track in this.Tracks)
                {
                    z += track.Descriptor.IB;
                    z += track.Descriptor.DB;
                }

                return z;
            }
        }


        /// <summary>
        /// Encapsulates helper methods and a collection of tracks
        /// </summary>
        public class TTG : ICollection
        {
            ArrayList tracks = new ArrayList();

            GTG encodingType;

            internal TTG(GTG NMIEncoding)
            {
                encodingType = NMIEncoding;
            }

            internal bool Populate(BinaryReader br, int size, GTG ePopulateEncoding)
            {
                int fetched = 0;
                while (fetched < size)
                {
                    YTG childTrackDescriptor = WTG.I(br, ePopulateEncoding);
                    if (childTrackDescriptor != null)
                    {
                        VTG track = new VTG(childTrackDescriptor, ePopulateEncoding);
                        fetched += (childTrackDescriptor.IB + childTrackDescriptor.DB);
                        int result = this.tracks.Add(track);
                    }
                }
                return true;
            }

            internal bool Save(System.IO.BinaryWriter bw)
            {
                foreach (VTG track in this)
                {
                    if (!track.Descriptor.FB(bw))
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// Called after a track has been added
            /// </summary>
            /// <param name="track"></param>
            protected void OnTrackAdded(VTG track)
            {
            }
            /// <summary>
            /// Placeholder for track removal notifications
            /// </summary>
            /// <param name="track"></param>
            protected void OnTrackRemoved(VTG track)
            {
            }

            /// <summary>
            /// Adds new track to the tracks colelction. This method is here to
            /// automate the properties so that you just need to supply a name
            /// and a Track-ID
            /// </summary>
            /// <param name="trackName"></param>
            /// <param name="trackID"></param>
            public void AddTrack(string trackName, ulong trackID)
            {
                VTG track = new VTG(trackName, trackID, encodingType);
                AddTrack(track);
            }

            /// <summary>
            /// Adds a new track to the internal collection
            /// </summary>
            /// <param name="track"></param>
            private void AddTrack(VTG track)
            {
                int result = this.tracks.Add(track);
                this.OnTrackAdded(track);
            }

            /// <summary>
            /// returns true if a track with the specified id can be found
            /// </summary>
            /// <param name="trackID"></param>
            /// <returns></returns>
            public bool IsTrackIDContained(ulong trackID)
            {
                return !(this.TryGetTrackByID(trackID) == null);
            }

            /// <summary>
            /// retrieves a track by its ID
            /// </summary>
            /// <param name="trackID"></param>
            /// <returns></returns>
            public VTG TryGetTrackByID(ulong trackID)
            {
                foreach (VTG track in tracks)
                {
                    if (track.ID == trackID)
                    {
                        return track;
                    }
                }
                return null;
            }

            /// <summary>
            /// retrieves a track by its name
            /// </summary>
            /// <param name="trackName"></param>
            /// <returns></returns>
            public VTG TryGetTrackByName(string trackName)
            {
                foreach (VTG track in tracks)
                {
                    if (string.Equals(track.Name, trackName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return track;
                    }
                }

                return null;
            }

            /// <summary>
            /// removes a track by its ID
            /// </summary>
            /// <param name="trackID"></param>
            /// <returns></returns>

            public bool RemoveTrackByID(ulong trackID)
            {
                return this.RemoveTrack(TryGetTrackByID(trackID));
            }

            /// <summary>
            /// removes a track by its object instance
            /// </summary>
            /// <param name="track"></param>
            /// <returns></returns>
            public bool RemoveTrack(VTG track)
            {
                if (track != null)
                {
                    tracks.Remove(track);
                    return true;
                }
                return false;
            }


            /// <summary>
            /// Removes a track by its index
            /// </summary>
            /// <param name="trackIndex"></param>
            /// <returns></returns>
            public bool RemoveAt(int trackIndex)
            {
                if ((trackIndex < 0) || (trackIndex >= tracks.Count))
                {
                    throw (new ArgumentOutOfRangeException());
                }

                VTG track = FXG.I(tracks[trackIndex]);
                return this.RemoveTrack(track);
            }

            public IEnumerator GetEnumerator()
            {
                return tracks.GetEnumerator();
            }

            /// <summary>
            /// Returns a track by its index
            /// </summary>
            public VTG this[int index] { get { return FXG.I(tracks[index]); } }


            #region ICollection Members

            public void CopyTo(Array array, int index)
            {
                this.tracks.CopyTo(array, index);
            }

            public int Count
            {
                get { return this.tracks.Count; }
            }

            public bool IsSynchronized
            {
                get { return this.tracks.IsSynchronized; }
            }

            public object SyncRoot
            {
                get { return this.tracks.SyncRoot; }
            }

            #endregion
        }



    }

    internal class RVG
    {
        /// <summary>
        /// used to synchronize access to static members
        /// </summary>
        static readonly object s_syncObject = new object();

        /// <summary>
        /// Capacity used for the decryption buffer; int.MaxValue means the size of the input is used
        /// </summary>
        static readonly int s_byDefaultMaxDecompressionBufferCapacity = int.MaxValue;

        /// <summary>
        /// Capacity used for the decompression buffer; int.MinValue means twice the size of the input is used
        /// </summary>
        static readonly int s_byDefaultMinDecompressionBufferCapacity = int.MinValue;

        /// <summary>
        /// Buffer that receives decompressed data
        /// </summary>
        static readonly MemoryStream s_decompressionMemoryStream = null;

        /// <summary>
        /// Buffer that receives decrypted data
        /// </summary>
        static readonly MemoryStream s_fileDecompressionMemoryStream = null;

        static RVG()
        {
            s_decompressionMemoryStream = new MemoryStream(0);
            s_fileDecompressionMemoryStream = new MemoryStream(0);

            s_byDefaultMaxDecompressionBufferCapacity = int.MaxValue;
            s_byDefaultMinDecompressionBufferCapacity = int.MinValue;
        }

        private static string SigningAssemblyName(Assembly asm)
        {
            string nm = asm.FullName;
            int index = nm.IndexOf(',');
            if (index >= 0)
            {
                nm = nm.Substring(0, index);
            }
            return nm;
        }

        private static byte[] SigningAssemblyPublicKey(Assembly asm)
        {
            try
            {
                string nm = asm.FullName;
                int index = nm.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = nm.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {
                    return RXG.I;
                }
                else
                {
                    index += 15;
                    if ((nm[index] == 'n') || (nm[index] == 'N'))
                    {
                        return RXG.I;
                    }
                    string publicKeyToken = nm.Substring(index, 16);
                    long token = long.Parse(publicKeyToken, NumberStyles.HexNumber);
                    byte[] bytes = BitConverter.GetBytes(token);
                    Array.Reverse(bytes);
                    return bytes;
                }
            }
            catch
            {
                // Some failure, but we don't know what. Return that we don't know the key.
            }

            return null;
        }

        /// <summary>
        /// Decompresses the provided stream while holding the shared lock.
        /// </summary>
        /// <param name="compressedStream">Data to decompress.</param>
        /// <returns>Decompressed data bytes.</returns>
        internal static byte[] Decompress(System.IO.Stream compressedStream)
        {
            lock (s_syncObject)
            {
                return RVG.GetDecompressedBytes(97, compressedStream);
            }
        }

        /// <summary>
        /// Decompresses the provided stream, falling back to an unlocked call if locking is not permitted.
        /// </summary>
        /// <param name="valueToCompare"></param>
        /// <param name="compressedStream">Data to decompress.</param>
        /// <returns>Decompressed data bytes.</returns>
        internal static byte[] Decompress(long valueToCompare, System.IO.Stream compressedStream)
        {
            try
            {
                return RVG.Decompress(compressedStream);
            }
            catch (HostProtectionException)
            {
                return RVG.GetDecompressedBytes(97, compressedStream);
            }
        }

        internal static byte[] GetDecompressedBytes(long valueToCompare, System.IO.Stream compressedStream)
        {
            System.IO.Stream inputStream = compressedStream;
            System.IO.MemoryStream memoryStream = LYG.I;

            // the first byte holds the inverted flags, the next three bytes are skipped
            ushort obfuMagicVal = (ushort)compressedStream.ReadByte();
            obfuMagicVal = (ushort)~obfuMagicVal;

            for (int i = 1; i < 4; i++)
            {
                compressedStream.ReadByte();
            }

            if ((obfuMagicVal & 2) != 0)
            {
                DESCryptoServiceProvider csp = new DESCryptoServiceProvider();
                byte[] iv = UVG.I(8);
                compressedStream.Read(iv, 0, 8);
                csp.IV = iv;

                byte[] key = UVG.I(8);
                compressedStream.Read(key, 0, 8);

                // an all-zeros key is replaced by the public key token of this assembly
                bool allZeros = true;
                for (int i = 0; i < (int)GWG.I(key); i++)
                {
                    if (key[i] != 0)
                    {
                        allZeros = false;
                        break;
                    }
                }
                if (allZeros)
                {
                    key = SigningAssemblyPublicKey(Assembly.GetExecutingAssembly());
                }

                csp.Key = key;

                if (s_fileDecompressionMemoryStream == null)
                {
                    if (s_byDefaultMaxDecompressionBufferCapacity == int.MaxValue)
                    {
                        s_fileDecompressionMemoryStream.Capacity = (int)compressedStream.Length;
                    }
                    else
                    {
                        s_fileDecompressionMemoryStream.Capacity = s_byDefaultMaxDecompressionBufferCapacity;
                    }
                }

                s_fileDecompressionMemoryStream.SetLength(0L);
                ICryptoTransform cryptoTransform = csp.CreateDecryptor();

                int inputBlockLength = cryptoTransform.InputBlockSize;
                byte[] outputBytes = UVG.I(cryptoTransform.OutputBlockSize);
                byte[] inputBytes = UVG.I(cryptoTransform.InputBlockSize);
                int processing = (int)compressedStream.Position;
                while (processing + inputBlockLength < compressedStream.Length)
                {
                    compressedStream.Read(inputBytes, 0, inputBlockLength);
                    int dataTransformed = cryptoTransform.TransformBlock(inputBytes, 0, inputBlockLength, outputBytes, 0);
                    s_fileDecompressionMemoryStream.Write(outputBytes, 0, dataTransformed);

                    processing += inputBlockLength;
                }

                int remaining = (int)(compressedStream.Length - processing);
                compressedStream.Read(inputBytes, 0, remaining);
                byte[] binaryData = cryptoTransform.TransformFinalBlock(inputBytes, 0, remaining);
                s_fileDecompressionMemoryStream.Write(binaryData, 0, (int)GWG.I(binaryData));

                inputStream = s_fileDecompressionMemoryStream;
                inputStream.Position = 0L;
                memoryStream = s_fileDecompressionMemoryStream;
            }

            if ((obfuMagicVal & 8) != 0)
            {
                try
                {
                    if (s_decompressionMemoryStream == null)
                    {
                        if (s_byDefaultMinDecompressionBufferCapacity == int.MinValue)
                        {
                            s_decompressionMemoryStream.Capacity = (int)inputStream.Length * 2;
                        }
                        else
                        {
                            s_decompressionMemoryStream.Capacity = s_byDefaultMinDecompressionBufferCapacity;
                        }
                    }

                    s_decompressionMemoryStream.SetLength(0L);

                    DeflateStream zipMe = new DeflateStream(inputStream, CompressionMode.Decompress);
                    int bufferSize = 1000;
                    byte[] buffer = UVG.I(bufferSize);
                    int currRead;
                    do
                    {
                        currRead = zipMe.Read(buffer, 0, bufferSize);
                        if (currRead > 0)
                        {
                            s_decompressionMemoryStream.Write(buffer, 0, currRead);
                        }
                    } while (currRead >= bufferSize);

                    memoryStream = s_decompressionMemoryStream;
                }
                catch (Exception)
                {
                }
            }

            if (memoryStream != null)
            {
                return memoryStream.ToArray();
            }

            byte[] rest = UVG.I((int)(compressedStream.Length - compressedStream.Position));
            compressedStream.Read(rest, 0, (int)GWG.I(rest));
            return rest;
        }
    }

    public class VTG
    {
        XTG descriptor;


        GTG NMIEncoding;
        internal VTG(YTG aReadFromThis, GTG NMIEncoding)
        {
            this.NMIEncoding = NMIEncoding;
            this.descriptor = GXG.I(aReadFromThis);
        }

        internal VTG(string trackName, ulong trackID, GTG iTunesNMIEncoding)
        {
            this.NMIEncoding = iTunesNMIEncoding;

            this.descriptor = new XTG(SVG.I(1298), NMIEncoding);

            FUG topDescriptor = new FUG(SVG.I(1506), 0, 0, NMIEncoding);
            FUG listDescriptor = new FUG(SVG.I(1316), 1, 0, NMIEncoding);

            bool ok0 = this.descriptor.AB.I(topDescriptor);
            this.descriptor.AB.I(listDescriptor);

            FUG itemDescriptor = new FUG(SVG.I(1325), 1, 0, NMIEncoding);
            bool ok1 = listDescriptor.AB.I(itemDescriptor);    // child of the list

            byte[] wideBytes = Encoding.UTF8.GetBytes(trackName);
            EUG mhodDescriptor_1 = new EUG(SVG.I(1334), 1, 0, 0, wideBytes, NMIEncoding);
            wideBytes = UVG.I(8);
            ITG.I(wideBytes, 0, trackID, NMIEncoding);
            EUG mhodDescriptor_2 = new EUG(SVG.I(1490), 1, 0, 0, wideBytes, NMIEncoding);

            EUG mhodDescriptor_3 = new EUG(SVG.I(1515), 1, 0, 0, UVG.I(40), NMIEncoding);

            EUG mhodDescriptor_4 = new EUG(SVG.I(1524), 1, 0, 0, UVG.I(4), NMIEncoding);
            EUG mhodDescriptor_5 = new EUG(SVG.I(1533), 1, 0, 0, UVG.I(4), NMIEncoding);
            EUG mhodDescriptor_6 = new EUG(SVG.I(1542), 1, 0, 0, UVG.I(4), NMIEncoding);
            EUG mhodDescriptor_7 = new EUG(SVG.I(1551), 1, 0, 0, UVG.I(4), NMIEncoding);

            byte[] bufferArray = UVG.I(140);
            bufferArray[3] = 1;
            EUG mhodDescriptor_8 = new EUG(SVG.I(1560), 1, 0, 0, bufferArray, NMIEncoding);

            itemDescriptor.AB.I(mhodDescriptor_1);
            itemDescriptor.AB.I(mhodDescriptor_2);

            itemDescriptor.AB.I(mhodDescriptor_3);
            bool ok6 = itemDescriptor.AB.I(mhodDescriptor_4);
            bool ok7 = itemDescriptor.AB.I(mhodDescriptor_5);
            bool ok8 = itemDescriptor.AB.I(mhodDescriptor_6);
            bool ok9 = itemDescriptor.AB.I(mhodDescriptor_7);
            bool ok10 = itemDescriptor.AB.I(mhodDescriptor_8);
        }

        public string Name
        {
            get
            {
                try
                {
                    FUG listDescriptor = IXG.I(descriptor.AB.I(SVG.I(1316)));
                    FUG itemDescriptor = IXG.I(listDescriptor.AB.I(SVG.I(1325)));
                    EUG nameDescriptor = JXG.I(itemDescriptor.AB.I(SVG.I(1334)));
                    if (nameDescriptor == null)
                    {
                        nameDescriptor = JXG.I(itemDescriptor.AB.I(SVG.I(1343)));
                    }
                    return Encoding.UTF8.GetString(nameDescriptor.OB);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format(SVG.I(1352)
                                  , e.StackTrace));
                    return string.Empty;
                }
            }
            set
            {
                try
                {
                    FUG listDescriptor = IXG.I(descriptor.AB.I(SVG.I(1316)));
                    FUG itemDescriptor = IXG.I(listDescriptor.AB.I(SVG.I(1325)));
                    EUG nameDescriptor = JXG.I(itemDescriptor.AB.I(SVG.I(1334)));
                    nameDescriptor.OB = Encoding.UTF8.GetBytes(value);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format(SVG.I(1421)
                                  , e.StackTrace));
                }
            }
        }

        /// <summary>
        /// retrieves or sets ID of track
        /// </summary>
        public ulong ID
        {
            get
            {
                try
                {
                    FUG listDescriptor = IXG.I(descriptor.AB.I(SVG.I(1316)));
                    FUG itemDescriptor = IXG.I(listDescriptor.AB.I(SVG.I(1325)));
                    EUG idDescriptor = JXG.I(itemDescriptor.AB.I(SVG.I(1490)));
                    return HTG.ek(idDescriptor.OB, 0, this.NMIEncoding);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format(SVG.I(1352), e.StackTrace));
                    return 0;
                }
            }
            set
            {
                try
                {
                    FUG listDescriptor = IXG.I(descriptor.AB.I(SVG.I(1316)));
                    FUG itemDescriptor = IXG.I(listDescriptor.AB.I(SVG.I(1325)));
                    EUG idDescriptor = JXG.I(itemDescriptor.AB.I(SVG.I(1499)));
                    ITG.I(idDescriptor.OB, 0, value, this.NMIEncoding);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(string.Format(SVG.I(1421), e.StackTrace));
                }
            }
        }

        /// <summary>
        /// retrieves Descriptor descriptor
        /// </summary>
        public YTG Descriptor
        {
            get { return descriptor; }
        }
    }

    public static class WTG
    {
        // Dictionary that maps descriptor names to numerical values
        private static Dictionary<string, int> s_map;

        public static YTG I(BinaryReader br, GTG NMIEncoding)
        {
            int offset = br.ReadInt32();
            string name = OVG.I(br);
            BUG iRetVal = KXG.I;
            bool known = false;

            if (name != null)
            {
                if (s_map == null)
                {
                    Dictionary<string, int> map = new Dictionary<string, int>(15);
                    map.Add(SVG.I(1298), 0);
                    map.Add(SVG.I(1307), 0);
                    map.Add(SVG.I(1316), 1);
                    map.Add(SVG.I(1325), 2);
                    map.Add(SVG.I(1506), 3);
                    map.Add(SVG.I(1569), 3);
                    map.Add(SVG.I(1343), 3);
                    map.Add(SVG.I(1334), 3);
                    map.Add(SVG.I(1490), 3);
                    map.Add(SVG.I(1515), 3);
                    map.Add(SVG.I(1524), 3);
                    map.Add(SVG.I(1533), 3);
                    map.Add(SVG.I(1542), 3);
                    map.Add(SVG.I(1551), 3);
                    map.Add(SVG.I(1560), 3);
                    s_map = map;
                }

                int typeID;
                if (s_map.TryGetValue(name, out typeID))
                {
                    switch (typeID)
                    {
                        case 0:
                            iRetVal = new XTG(NMIEncoding);
                            known = true;
                            break;
                        case 1:
                            iRetVal = new FUG(NMIEncoding);
                            known = true;
                            break;
                        case 2:
                            iRetVal = new FUG(NMIEncoding);
                            known = true;
                            break;
                        case 3:
                            iRetVal = new EUG(NMIEncoding);
                            known = true;
                            break;
                    }
                }
            }

            if (!known)
            {
                // unrecognized descriptors are read as plain data so their content is kept
                iRetVal = new EUG(NMIEncoding);

                Trace.WriteLine(string.Format(SVG.I(1578), name, iRetVal.GB));
            }

            // start the parsing from the start of its descriptor; hence
            // go back 8 bytes to compensate our reading of both int and string
            if (iRetVal != null)
            {
                br.BaseStream.Position -= 8;
                bool hmm = iRetVal.EB(br);
            }

            return iRetVal;
        }
    }

    /// <summary>
    /// descriptor that holds a list of child descriptors
    /// </summary>
    public class XTG : BUG, ZTG
    {
        /// <summary>
        /// holds the child descriptors
        /// </summary>
        AUG childDescriptors;

        /// <summary>
        /// constructs a new instance of this class and assigns a name and encoding to generated
        /// descriptor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="NMIEncoding"></param>
        public XTG(string name, GTG NMIEncoding) : base(name, NMIEncoding)
        {
            childDescriptors = new AUG(this);
        }

        /// <summary>
        /// constructs a new instance of this class and initializes descriptor
        /// </summary>
        /// <param name="NMIEncoding"></param>
        public XTG(GTG NMIEncoding)
            : base(NMIEncoding)
        {
            this.childDescriptors = new AUG(this);
        }

        /// <summary>
        /// populates the child descriptors with data from disk
        /// </summary>
        /// <param name="binaryReader"></param>
        protected override bool I(BinaryReader binaryReader)
        {
            bool dummy = base.I(binaryReader);
            if (dummy == false) { return false; }

            return childDescriptors.I(binaryReader, (OB - IB), au);
        }

        /// <summary>
        /// overridden save method that calls the save method from the base class
        /// and appends the child descriptors data at the end
        /// </summary>
        /// <param name="binaryWriter"></param>
        protected override bool Z(BinaryWriter binaryWriter)
        {
            bool descriptor = base.Z(binaryWriter);
            if (descriptor == false) { return false; }

            return this.childDescriptors.I(binaryWriter);
        }
        public AUG AB
        {
            get
            {
                return this.childDescriptors;
            }
        }

        void ZTG.JB(YTG sender)
        {
        }

        void ZTG.KB(YTG sender)
        {
        }

        /// <summary>
        /// Returns the number of bytes the child descriptors serialize in disk
        /// </summary>
        public override int DB
        {
            get
            {
                int z = 0;
                foreach (YTG ychild in this.AB)
                {
                    z += ychild.IB;
                    z += ychild.DB;
                }
                return z;
            }
        }
    }

    /// <summary>
    /// collection of descriptors
    /// </summary>
    public class AUG : ICollection
    {
        List<YTG> cdc;
        ZTG endosomeParent;

        public YTG this[int index] { get { return cdc[index]; } }


        /// <summary>
        /// initializes parent instance and a new list of descriptors
        /// </summary>
        /// <param name="parent"></param>
        internal AUG(ZTG parent)
        {
            endosomeParent = parent;
            cdc = new List<YTG>();
        }

        /// <summary>
        /// populates this list with data fetched from the reader
        /// </summary>
        /// <param name="binaryReader"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        internal bool I(BinaryReader binaryReader, long length, GTG NMIEncoding)
        {
            int lengthFetched = 0;
            while (lengthFetched < length)
            {
                YTG childDescriptor = WTG.I(binaryReader, NMIEncoding);
                if (childDescriptor != null)
                {
                    lengthFetched += (childDescriptor.IB + childDescriptor.DB);
                    this.cdc.Add(childDescriptor);
                }
            }
            return true;
        }

        /// <summary>
        /// serializes descriptors into the writer
        /// </summary>
        /// <param name="binaryWriter"></param>
        public bool I(System.IO.BinaryWriter binaryWriter)
        {
            foreach (YTG child in cdc)
            {
                if (!child.FB(binaryWriter))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// adds a new descriptor to the list
        /// </summary>
        /// <param name="descriptor"></param>
        public bool I(YTG descriptor)
        {
            this.cdc.Add(descriptor);
            this.endosomeParent.KB(descriptor);
            return true;
        }

        /// <summary>
        /// returns true if the given descriptor is contained in this list
        /// </summary>
        /// <param name="childDescriptor"></param>
        /// <returns></returns>
        public bool Z(YTG childDescriptor)
        {
            int result = cdc.IndexOf(childDescriptor);
            return (result >= 0);
        }

        /// <summary>
        /// removes all descriptors from this list
        /// </summary>
        public void I()
        {
            this.cdc.Clear();
        }

        /// <summary>
        /// removes specified descriptor
        /// </summary>
        /// <param name="descriptor"></param>
        public bool AB(YTG descriptor)
        {
            bool result = cdc.Remove(descriptor);
            this.endosomeParent.JB(descriptor);
            return result;
        }

        /// <summary>
        /// returns the first descriptor with the specified name
        /// </summary>
        public YTG I(string descriptor)
        {
            foreach (YTG child in cdc)
            {
                if (string.Equals(child.HB, descriptor, StringComparison.InvariantCultureIgnoreCase))
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// removes the descriptor at the specified index
        /// </summary>
        /// <param name="index"></param>
        public void I(int index)
        {
            this.cdc.RemoveAt(index);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)cdc).CopyTo(array, index);
        }

        public int Count { get { return this.cdc.Count; } }

        public bool IsSynchronized { get { return ((ICollection)this.cdc).IsSynchronized; } }

        public object SyncRoot { get { return ((ICollection)this.cdc).SyncRoot; } }

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.cdc.GetEnumerator();
        }

        #endregion
    }

    /// <summary>
    /// base class responsible for the basic operations of reading/writing
    /// descriptor from/to disk
    /// </summary>
    public abstract class BUG : YTG
    {
        /// <summary>
        /// holds byte position at which the descriptor was fetched from
        /// </summary>
        private long position;
        /// <summary>
        /// holds the descriptor name
        /// </summary>
        private string descriptorName;
        /// <summary>
        /// encoding used to read and write values
        /// </summary>
        protected GTG au;
        /// <summary>
        /// 8-byte header holding the size followed by the descriptor name
        /// </summary>
        private byte[] header;

        public BUG(GTG ITunesNMIEncoding)
        {
            this.au = ITunesNMIEncoding;
        }

        /// <summary>
        /// constructs an new instance by assigning a descriptor name and initializing the header
        /// </summary>
        /// <param name="sExported"></param>
        public BUG(string sExported, GTG NMIEncoding)
            : this(NMIEncoding)
        {
            this.header = UVG.I(8);
            this.HB = sExported;
        }

        /// <summary>
        /// populates this object with data stored in the BinaryReader parameter
        /// </summary>
        /// <param name="binaryReader"></param>
        public bool EB(System.IO.BinaryReader binaryReader)
        {
            position = binaryReader.BaseStream.Position;
            header = binaryReader.ReadBytes(8);
            descriptorName = OVG.I(header, 4, au);
            
            return this.I(binaryReader);
        }

        /// <summary>
        /// can be overridden by derived class
        /// </summary>
        /// <param name="br"></param>
        protected virtual bool I(BinaryReader br)
        {
            return true;
        }

        /// <summary>
        /// Serializes header and calls the save method that can be overriden by the sub class
        /// </summary>
        /// <param name="bdata"></param>
        public bool FB(BinaryWriter bdata)
        {
            int iDB = DB;

            if (iDB > 0)
            {
                iDB += IB;
            }
            else
            {
                iDB = 0;
            }

            ITG.I(header, 0, iDB, au);

            bdata.Write(header);

            return Z(bdata);
        }

        /// <summary>
        /// can be overriden by derived class to add own save logic
        /// </summary>
        /// <param name="bw"></param>
        protected virtual bool Z(BinaryWriter bw)
        {
            return true;
        }

        /// <summary>
        /// returns the byte position at which this descriptor was last read at
        /// </summary>
        public long GB
        {
            get { return position; }
        }

        /// <summary>
        /// retrieves or sets the descriptor name
        /// </summary>
        public string HB
        {
            get { return descriptorName; }
            internal set
            {
                descriptorName = value;
                OVG.I(header, 4, descriptorName, au);
            }
        }

        /// <summary>
        /// retrieves the size of the header which is always 8 bytes
        /// </summary>
        public virtual int IB
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// retrieves or sets the size of the data/content, i.e. the overall size minus the header
        /// </summary>
        public virtual int DB
        {
            get
            {
                int returnValue = HTG.ef(header, 0, au);

                if (returnValue == 0)
                {
                    return 0;
                }

                return (returnValue - IB);
            }
            protected set
            {
                if (value == 0)
                {
                    ITG.I(header, 0, 0, au);
                }
                else
                {
                    ITG.I(header, 0, (value + IB), au);
                }
            }
        }

        protected int OB
        {
            get { return HTG.ef(header, 0, au); }
        }
    }

    /// <summary>
    /// base type for descriptors with a 20-byte header holding three counters
    /// </summary>
    public abstract class DUG : BUG, CUG
    {
        const int iTunesDataSize = 20;
        private byte[] counters;

        /// <summary>
        /// creates a new instance
        /// </summary>
        public DUG(GTG NMIEncoding) : base(NMIEncoding)
        {
            counters = UVG.I(12);
        }

        /// <summary>
        /// creates a new instance initializing its header fields
        /// </summary>
        /// <param name="descriptor"></param>
        public DUG(string descriptor, int tagCount, int innerTagCount, int unknown, GTG NMIEncoding) : base(descriptor, NMIEncoding)
        {
            counters = UVG.I(12);

            this.LB = tagCount;
            this.MB = innerTagCount;
            this.NB = unknown;
        }

        /// <summary>
        /// overriden base method
        /// </summary>
        /// <param name="br"></param>
        protected override bool I(BinaryReader br)
        {
            bool ok = base.I(br);
            if (ok == false) { return false; }


            counters = br.ReadBytes(12);
            return true;

        }

        /// <summary>
        /// overriden save metohd
        /// </summary>
        /// <param name="bw"></param>
        protected override bool Z(BinaryWriter bw)
        {
            bool ok = base.Z(bw);
            if (ok == false) { return false; }

            bw.Write(counters);
            return true;

        }

        /// <summary>
        /// returns or sets the tag count of this descriptor
        /// </summary>
        public int LB
        {
            get { return HTG.ef(counters, 0, au); }
            set { ITG.I(counters, 0, value, au); }
        }

        /// <summary>
        /// returns or sets the inner tag count of this descriptor
        /// </summary>
        public int MB
        {
            get { return HTG.ef(counters, 4, au); }
            set { ITG.I(counters, 4, value, au); }
        }

        /// <summary>
        /// returns or sets unknown descriptor
        /// </summary>
        public int NB
        {
            get { return HTG.ef(counters, 8, au); }
            set { ITG.I(counters, 8, value, au); }
        }

        /// <summary>
        /// overrides the header size property in the base class; always returns 20
        /// </summary>
        public override int IB
        {
            get { return iTunesDataSize; }
        }
    }

    public class EUG : DUG
    {
        private byte[] content;

        public EUG(GTG NMIEncoding) : base(NMIEncoding)
        {
        }

        public EUG(string descriptor, int tagCount, int innerTagCount, int unknown, byte[] contentBytes, GTG NMIEncoding) : base(descriptor, tagCount, innerTagCount, unknown, NMIEncoding)
        {
            this.OB = contentBytes;
        }

        protected override bool I(BinaryReader br)
        {
            bool ok = base.I(br);
            if (ok == false) { return false; }

            if (base.OB > IB)
            {
                content = br.ReadBytes(base.OB - IB);
            }
            else
            {
                content = UVG.I(0);
            }

            return true;
        }

        protected override bool Z(BinaryWriter bw)
        {
            bool ok = base.Z(bw); 
            if (ok == false) { return false; }

            if ((content != null) && (GWG.I(content) > 0))
            {
                bw.Write(content);
            }

            return true;
        }

        /// <summary>
        /// returns or sets the content bytes this tag stores
        /// </summary>
        public new byte[] OB
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
                if (value != null)
                {
                    this.DB = (int)GWG.I(content);
                }
            }
        }

        /// <summary>
        /// Returns the size (in bytes) of this tags content
        /// </summary>
        public override int DB
        {
            get
            {
                return base.DB;
            }
            protected set
            {
                base.DB = value;
            }
        }
    }

    /// <summary>
    /// represents a descriptor holding child descriptors
    /// </summary>
    public class FUG : DUG, ZTG
    {
        /// <summary>
        /// holds the child descriptors
        /// </summary>
        private AUG childDescriptors;

        public FUG(GTG NMIEncoding)
            : base(NMIEncoding)
        {
            childDescriptors = new AUG(this);
        }

        public FUG(string descriptor, int tagCount, int unknown, GTG NMIEncoding)
            : base(descriptor, tagCount, 0, unknown, NMIEncoding)
        {
            childDescriptors = new AUG(this);
        }

        /// <summary>
        /// Populates this object using the provided BinaryReader
        /// </summary>
        /// <param name="br"></param>
        protected override bool I(BinaryReader br)
        {
            bool ok = base.I(br);
            if (ok == false) { return false; }

            return this.AB.I(br, (this.OB - this.IB), au);
        }

        /// <summary>
        /// Writes the header and then the child descriptors
        /// </summary>
        /// <param name="bw"></param>
        protected override bool Z(BinaryWriter bw)
        {
            bool ok = base.Z(bw);
            if (ok == false) { return false; }

            return AB.I(bw);
        }

        public AUG AB
        {
            get { return childDescriptors; }
        }

        void ZTG.JB(YTG sender)
        {
            MB = childDescriptors.Count;
        }
        void ZTG.KB(YTG sender)
        {
            MB = childDescriptors.Count;
        }

        /// <summary>
        /// Returns the size of the child descriptors (header & data)
        /// </summary>
        public override int DB
        {
            get
            {
                int z = 0;
                foreach (YTG ychild in this.AB)
                {
                    z += ychild.IB;
                    z += ychild.DB;
                }
                return z;
            }
        }
    }

    /// <summary>
    /// tagged block holding a name, a length and raw content
    /// </summary>
    public class HUG : GUG
    {
        private string tag;
        private byte[] content;
        private long position;

        public HUG(string descriptor, byte[] content)
        {
            this.tag = descriptor;
            this.content = content;
        }

        /// <summary>
        /// initializes a new instance with default values
        /// </summary>
        public HUG()
        {
            this.tag = string.Empty;
        }

        public bool Read(BinaryReader br, long defaultLength)
        {
            this.position = br.BaseStream.Position;

            int totalProcessedSpace = 4;
            // read in the block length
            uint length = br.ReadUInt32();
            totalProcessedSpace += 4;

            // read in the rest of the encapsulated data
            this.content = br.ReadBytes((int)(length - totalProcessedSpace));
            totalProcessedSpace += (int)GWG.I(this.content);

            return true;
        }

        public bool Write(BinaryWriter bw)
        {
            // the container tag
            OVG.I(bw, this.tag);

            // length of the block
            bw.Write(8 + (int)GWG.I(this.content));

            bw.Write(this.content);

            return true;
        }

        /// <summary>
        /// retrieves or sets the tag name of this block
        /// </summary>
        public string Tag
        {
            get
            {
                return this.tag;
            }
            internal set
            {
                this.tag = value;
            }
        }

        /// <summary>
        /// retrieves or sets the actual data of this block
        /// </summary>
        public byte[] Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
            }
        }

        /// <summary>
        /// retrieves the stream position when this object read the provided stream
        /// </summary>
        public long AtPosition { get { return this.position; } }

        /// <summary>
        /// returns the size in bytes of this object
        /// </summary>
        public int Size
        {
            get
            {
                int TotalSize = 8 + (int)GWG.I(this.content);
                return TotalSize;
            }
        }
    }
}
