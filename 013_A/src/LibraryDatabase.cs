namespace A {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Serialization;
    using Syromex.iTunes;

    public class LibraryDatabase
    {
        private LUG header;
        private List<GUG> nodes = new List<GUG>();
        private GTG byteOrder;
        private GTG headerByteOrder;
        public string SourceName;
        private const int TrackHeaderSize = 660;
        private const int TrackHeaderSizeV11 = 0x2e0;
        private const int PlaylistHeaderSize = 3420;
        private const int MaxCryptSizeOffset = 80;
        private const int SecondaryHeaderOffset = 0x58;
        private const string LibraryKey = "BHUILuilfghuila3";
        private CVG libraryInfo;
        private PlaylistCollection playlists;
        private TrackCollection tracks;
        private AlbumCollection albums;
        private ArtistCollection artists;
        /// <summary>
        /// This is static, so Open replaces it for every instance. ExtractPayload and Close always
        /// act on the stream from the most recent Open.
        /// </summary>
        private static HTG reader;
        public string PersistentId;

        static LibraryDatabase()
        {
            PUG.StartTrace();
        }

        private LibraryDatabase(LUG header)
        {
            this.header = header;
            this.Load();
        }

        public static LibraryDatabase Open(Stream stream, string sourceName = "")
        {
            if ((stream == null) || !stream.CanRead)
            {
                throw new ArgumentException("stream");
            }
            reader = new HTG(stream, GTG.Z);
            LUG libraryHeader = PUG.ReadChunkShallow(reader, (long) stream.Length);
            LibraryDatabase library = new LibraryDatabase(libraryHeader);
            // Load, run from the constructor, sets headerByteOrder, which this call needs, so the
            // order matters.
            library.ReadPersistentId();
            library.SourceName = sourceName;
            return library;
        }

        public void Close()
        {
            if (reader != null)
            {
                reader.Close();
            }
        }

        private void ReadPersistentId()
        {
            try
            {
                // Offset 4 holds the length of the version string that starts at offset 5, so the
                // data scanned here begins right after it.
                int start = 5 + header.Data[4];
                var length = (int)GWG.I(header.Data) - start;
                byte[] data = UVG.I(length);
                Array.Copy((Array)header.Data, start, (Array)data, 0, length);
                int position = 0;
                // Leading zero bytes are skipped while at least 8 bytes remain. The next byte is
                // then skipped too, and the 8-byte id is read after it.
                while ((position < (length - 8)) && (data[position] == 0))
                {
                    position += 1;
                }
                position += 1;
                ulong id = HTG.ek(data, position, headerByteOrder);
                this.PersistentId = id.ToString("X", System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format("LibraryPersistentIDFromData Error:{0}", exception));
            }
        }

        private void Load()
        {
            this.headerByteOrder = GTG.Z;
            if (ZVG.I(this.header.Tag, "impr"))
            {
                this.headerByteOrder = GTG.I;
            }
            NUG payloadInfo = WXG.I(this.header.Childs[0]);
            // The header's limit on encrypted bytes is read with headerByteOrder, so the "impr"
            // check above has to run first. A limit of zero means the whole payload length BB is
            // decrypted.
            var cryptSize = Math.Min(MaxCryptSize, payloadInfo.Size);
            if (cryptSize == 0)
            {
                cryptSize = payloadInfo.Size;
            }
            if ((reader == null) || (reader.BaseStream == null))
            {
                return;
            }
            reader.BaseStream.Seek(payloadInfo.AtPosition, SeekOrigin.Begin);
            // Only the first cryptSize bytes of the payload are encrypted. ExtractPayload reads
            // the rest from the shared reader, starting where this read stops, so nothing may move
            // the stream between these calls.
            byte[] encrypted = reader.ReadBytes(cryptSize);
            byte[] decrypted = LibraryDatabase.DecryptHeader(encrypted, cryptSize);
            string payloadPath = Path.GetTempFileName();
            Stream payload = ExtractPayload(decrypted, payloadInfo, payloadPath);
            this.byteOrder = GTG.Z;
            byte[] magic = UVG.I(4);
            payload.Seek(0L, SeekOrigin.Begin);
            int read = payload.Read(magic, 0, 4);
            if (read < 4)
            {
                return;
            }
            if (!string.Equals(Encoding.ASCII.GetString(magic, 0, 4), "msdh"))
            {
                this.byteOrder = GTG.I;
            }
            using (HTG sectionReader = new HTG(payload, this.byteOrder))
            {
                sectionReader.BaseStream.Seek(0L, SeekOrigin.Begin);
                // Sections are read until the end of the payload. Null nodes are dropped, while
                // every other node, even of an unknown type, stays in nodes and is written back by
                // Save.
                while (sectionReader.BaseStream.Position < sectionReader.BaseStream.Length)
                {
                    GUG node = PUG.ReadItem(sectionReader, sectionReader.BaseStream.Length);
                    if (node != null)
                    {
                        this.nodes.Add(node);
                    }
                }
            }

            try
            {
                // The empty using only disposes the payload file, so File.Delete can remove it.
                // Delete errors are ignored and the temp file is left behind.
                using (payload)
                {
                }
                File.Delete(payloadPath);
            }
            catch
            {
            }
            foreach (GUG node in this.nodes)
            {
                SectionHeader section = null;
                try
                {
                    section = new SectionHeader(node, this.byteOrder);
                }
                catch
                {
                    continue;
                }
                // If a type appears more than once, the last section of that type wins.
                switch (section.Type)
                {
                    case 1:
                        this.tracks = new TrackCollection(YVG.I(node), this, this.byteOrder);
                        break;

                    case 2:
                        this.playlists = new PlaylistCollection(YVG.I(node), this, this.byteOrder);
                        break;

                    case 9:
                        this.albums = new AlbumCollection(YVG.I(node), this, this.byteOrder);
                        break;

                    case 11:
                        this.artists = new ArtistCollection(YVG.I(node), this, this.byteOrder);
                        break;

                    case 12:
                        this.libraryInfo = new CVG(YVG.I(node), this.byteOrder);
                        break;
                }
            }
            // Only tracks and playlists are required. Albums, artists and library info stay null
            // when their sections are missing.
            if ((this.tracks == null) || (this.playlists == null))
            {
                throw new Exception("file is not a valid iTunes Library");
            }
        }

        private void Reindex()
        {
            this.ReindexStrings();
            this.ReindexSortStrings();
        }

        private void ReindexStrings()
        {
            var nextTitleIndex = 2;
            var nextUrlIndex = 1;
            var groups = new List<StringIndexGroup>();
            // Kinds in one group share one dictionary, so equal text gets one index across them.
            // For example, an Artist and a Composer both "A" get the same number, and tracks with
            // artists "A","B","A" get 1,2,1.
            StringIndexGroup albumGroup = new StringIndexGroup
            {
                Kinds = new List<HohmKind>
                {
                    HohmKind.Album,
                    HohmKind.AlbumName
                },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            };
            groups.Add(albumGroup);
            StringIndexGroup artistGroup = new StringIndexGroup
            {
                Kinds = new List<HohmKind>
                {
                    HohmKind.Artist,
                    HohmKind.Composer,
                    HohmKind.AlbumArtist,
                    HohmKind.AlbumNodeArtist,
                    HohmKind.AlbumNodeArtist2,
                    HohmKind.ArtisName
                },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            };
            groups.Add(artistGroup);
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Genre },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Kind },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Comments },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Category },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Grouping },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Description },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Series },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Episode },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.Path, HohmKind.Location },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            });
            StringIndexGroup feedGroup = new StringIndexGroup
            {
                Kinds = new List<HohmKind>
                {
                    HohmKind.FeedURL,
                    HohmKind.AlbumFeedURL
                },
                Indexes = new Dictionary<string, int>(),
                NextIndex = 1
            };
            groups.Add(feedGroup);
            // Tracks are numbered first, so albums and artists reuse the numbers tracks gave to
            // the same text. Only strings seen first on an album or artist extend a group.
            foreach (object item in this.Tracks)
            {
                TrackItem track = TXG.I(item);
                NTG value = track.Strings.BB(HohmKind.MediaTitle);
                if (value != null)
                {
                    ((PTG)value).Z = nextTitleIndex++;
                }
                value = track.Strings.BB(HohmKind.DownloadURL);
                if (value != null)
                {
                    ((PTG)value).Z = nextUrlIndex++;
                }
                foreach (StringIndexGroup group in groups)
                {
                    AssignIndexes(track.Strings, group);
                }
            }
            // A library without an album or artist section has none to number.
            if (this.albums != null)
            {
                foreach (object item in this.albums)
                {
                    AlbumItem album = UXG.I(item);
                    AssignIndexes(album.Strings, albumGroup);
                    AssignIndexes(album.Strings, artistGroup);
                    AssignIndexes(album.Strings, feedGroup);
                }
            }
            if (this.artists != null)
            {
                foreach (object item in this.Artists)
                {
                    ArtistItem artist = VXG.I(item);
                    AssignIndexes(artist.Strings, artistGroup);
                }
            }
        }

        private void ReindexSortStrings()
        {
            // No NextIndex is set here, because indexes come from the sorted order below.
            var groups = new List<StringIndexGroup>();
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.SortName },
                Indexes = new Dictionary<string, int>()
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.SortAlbum },
                Indexes = new Dictionary<string, int>()
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.SortArtist, HohmKind.SortAlbumArtist },
                Indexes = new Dictionary<string, int>()
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.SortComposer },
                Indexes = new Dictionary<string, int>()
            });
            groups.Add(new StringIndexGroup
            {
                Kinds = new List<HohmKind> { HohmKind.SortSeries },
                Indexes = new Dictionary<string, int>()
            });
            foreach (object item in this.Tracks)
            {
                TrackItem track = TXG.I(item);
                foreach (StringIndexGroup group in groups)
                {
                    foreach (HohmKind kind in group.Kinds)
                    {
                        NTG value = track.Strings.BB(kind);
                        if (value != null)
                        {
                            group.Indexes[value.Z()] = 0;
                        }
                    }
                }
            }

            // Case-sensitive ordinal-free invariant comparison, so sort indexes follow culture
            // order rather than byte order and do not depend on the machine's culture.
            IComparer comparer = StringComparer.Create(System.Globalization.CultureInfo.InvariantCulture, false);
            foreach (StringIndexGroup group in groups)
            {
                var sortedKeys = new ArrayList();
                sortedKeys.AddRange(group.Indexes.Keys);
                sortedKeys.Sort(comparer);
                // Sort indexes are the 1-based rank of each distinct string. For example,
                // {"b","a","c"} gives a=1, b=2, c=3.
                int index = 1;
                foreach (object key in sortedKeys)
                {
                    group.Indexes[(string) key] = index++;
                }
            }

            foreach (object item in this.Tracks)
            {
                TrackItem track = TXG.I(item);
                foreach (StringIndexGroup group in groups)
                {
                    ApplySortIndexes(track.Strings, group);
                }
            }
        }

        private static void AssignIndexes(MTG values, StringIndexGroup group)
        {
            foreach (HohmKind kind in group.Kinds)
            {
                NTG value = values.BB(kind);
                if (value != null)
                {
                    try
                    {
                        int index;
                        if (group.Indexes.TryGetValue(value.Z(), out index))
                        {
                            ((PTG)value).Z = index;
                        }
                        else
                        {
                            ((PTG)value).Z = group.NextIndex;
                            group.Indexes[value.Z()] = group.NextIndex;
                            group.NextIndex++;
                        }
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(string.Format("FillIndexId Error:{0}", exception.StackTrace));
                    }
                }
            }
        }

        private static void ApplySortIndexes(MTG values, StringIndexGroup group)
        {
            foreach (HohmKind kind in group.Kinds)
            {
                NTG value = values.BB(kind);
                if (value != null)
                {
                    try
                    {
                        int index;
                        if (group.Indexes.TryGetValue(value.Z(), out index))
                        {
                            ((PTG)value).Z = index;
                        }
                        else
                        {
                            // Keys come from the same tracks in the pass above, so this is reached
                            // only if a value changed in between. Like any other error here, it is
                            // only traced.
                            throw new InvalidOperationException();
                        }
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine(string.Format("FillIndexId Error:{0}", exception.StackTrace));
                    }
                }
            }
        }

        internal void Save(Stream output, bool reindex)
        {
            // The public Save always passes true, so saving renumbers every indexed string first.
            if (reindex)
            {
                this.Reindex();
            }
            string sectionsPath = Path.GetTempFileName();
            string compressedPath = Path.GetTempFileName();
            // Sections are written to one temp file and compressed into a second. Only the start
            // of the compressed file is then encrypted.
            using (FileStream sectionsFile = File.Open(sectionsPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
            {
                using (ITG sectionWriter = new ITG(sectionsFile, byteOrder))
                {
                    using (FileStream compressedFile = File.Open(compressedPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        using (UYM compressor = new UYM(compressedFile))
                        {
                            foreach (GUG node in nodes)
                            {
                                PUG.WriteItem(sectionWriter, node);
                            }
                            sectionWriter.Flush();
                            sectionsFile.Flush();
                            sectionsFile.Seek(0L, SeekOrigin.Begin);
                            byte[] buffer = UVG.I(0x1000);
                            int count = 0;
                            while ((count = sectionsFile.Read(buffer, 0, (int) GWG.I(buffer))) > 0)
                            {
                                compressor.Write(buffer, 0, count);
                            }
                            compressor.I();
                            compressor.Flush();
                            compressedFile.Flush();
                            compressedFile.Seek(0L, SeekOrigin.Begin);
                            // As on load, a zero limit means the whole compressed file is
                            // encrypted.
                            int cryptSize = Math.Min(MaxCryptSize, (int) compressedFile.Length);
                            if (cryptSize == 0)
                            {
                                cryptSize = (int) compressedFile.Length;
                            }
                            byte[] plain = UVG.I(cryptSize);
                            int read = compressedFile.Read(plain, 0, cryptSize);
                            if (read <= 0)
                            {
                                return;
                            }
                            byte[] encrypted = Encrypt(plain, 0, cryptSize);
                            // Encrypt returns only whole 16-byte blocks, so this steps the
                            // compressed file back over the bytes that were read but not
                            // encrypted, and the copy loop below writes them plain. For example,
                            // cryptSize 100 gives 96 encrypted bytes, a 4-byte step back, and 4
                            // plain bytes after the block.
                            compressedFile.Seek((long) (-(cryptSize - GWG.I(encrypted))), SeekOrigin.Current);
                            // The output is always written in GTG.Z order, whatever the header's
                            // own order is.
                            using (BinaryWriter writer = new ITG(output, GTG.Z))
                            {
                                OVG.I(writer, header.Tag);
                                // These are the header size plus 12, then that plus the compressed
                                // payload length. For example, a 244-byte header and 10000
                                // compressed bytes give 256 and 10256.
                                writer.Write((int) (12 + GWG.I(header.Data)));
                                writer.Write((int) ((12 + GWG.I(header.Data)) + compressedFile.Length));
                                writer.Write(header.Data);
                                writer.Write(encrypted);
                                while ((count = compressedFile.Read(buffer, 0, (int) GWG.I(buffer))) > 0)
                                {
                                    writer.Write(buffer, 0, count);
                                }
                                writer.Flush();
                            }
                        }
                    }
                }
            }
            try
            {
                System.IO.File.Delete(sectionsPath);
                System.IO.File.Delete(compressedPath);
            }
            catch
            {
            }
        }

        public void Save(Stream output)
        {
            this.Save(output, true);
        }

        internal static byte[] DecryptHeader(byte[] data, int length)
        {
            return DecryptPreserving(data, 0, length);
        }

        internal static byte[] Decrypt(byte[] data, int offset, int length)
        {
            try
            {
                // Rijndael.Create uses 16-byte blocks, so only whole blocks are decrypted and the
                // tail is dropped. Only the returned blocks come back, unlike DecryptPreserving.
                length -= length % 0x10;
                byte[] key = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                byte[] iv = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                var cipher = Rijndael.Create();
                if (cipher != null)
                {
                    cipher.Mode = CipherMode.ECB;
                    cipher.Padding = PaddingMode.None;
                }

                var decryptor = cipher.CreateDecryptor(key, iv);
                try
                {
                    return decryptor.TransformFinalBlock(data, offset, length);
                }
                finally
                {
                    if (decryptor != null)
                    {
                        decryptor.Dispose();
                    }
                }
            }
            catch (NotSupportedException exception)
            {
                throw new SUG("Can't decrypt itunes library data.", exception);
            }
        }

        internal static byte[] DecryptPreserving(byte[] data, int offset, int length)
        {
            try
            {
                // PaddingMode.None needs whole blocks, so the length is cut to a multiple of 16.
                // The cut-off tail and any bytes before offset are copied through unchanged, so
                // the result is as long as data. For example, length 100 decrypts 96 bytes and
                // copies the last 4.
                length -= length % 0x10;
                byte[] key = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                byte[] iv = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                var cipher = Rijndael.Create();
                if (cipher != null)
                {
                    cipher.Mode = CipherMode.ECB;
                    cipher.Padding = PaddingMode.None;
                }

                using (var decryptor = cipher.CreateDecryptor(key, iv))
                {
                    using (var result = new MemoryStream())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, offset, length);
                        if (offset > 0)
                        {
                            result.Write(data, 0, offset);
                        }
                        result.Write(plain, 0, (int) plain.Length);
                        result.Write(data, offset + length, data.Length - (offset + length));
                        return result.ToArray();
                    }
                }
            }
            catch (NotSupportedException exception)
            {
                throw new SUG("不支持的文件格式", exception);
            }
        }

        public static byte[] EncryptHeader(byte[] data, int length)
        {
            return EncryptPreserving(data, 0, length);
        }

        /// <summary>
        /// Mirrors DecryptPreserving: whole blocks from offset are encrypted, while the bytes
        /// before offset and the tail are copied unchanged.
        /// </summary>
        public static byte[] EncryptPreserving(byte[] data, int offset, int length)
        {
            try
            {
                length -= length % 0x10;
                byte[] key = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                byte[] iv = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                var cipher = Rijndael.Create();
                if (cipher != null)
                {
                    cipher.Mode = CipherMode.ECB;
                    cipher.Padding = PaddingMode.None;
                }

                using (var encryptor = cipher.CreateEncryptor(key, iv))
                {
                    MemoryStream result = new MemoryStream();
                    try
                    {
                        byte[] encrypted = encryptor.TransformFinalBlock(data, offset, length);
                        if (offset > 0)
                        {
                            result.Write(data, 0, offset);
                        }
                        result.Write(encrypted, 0, encrypted.Length);
                        result.Write(data, offset + length, data.Length - (offset + length));
                        return result.ToArray();
                    }
                    finally
                    {
                        if (result != null)
                        {
                            result.Dispose();
                        }
                    }
                }
            }
            catch (NotSupportedException exception)
            {
                throw new SUG("不支持的文件格式", exception);
            }
        }

        public static byte[] Encrypt(byte[] data, int offset, int length)
        {
            try
            {
                // The result holds only the whole 16-byte blocks. Save relies on this length when
                // it steps back over the tail.
                int blockLength = length;
                blockLength -= length % 0x10;
                byte[] key = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                byte[] iv = Encoding.ASCII.GetBytes("BHUILuilfghuila3");
                var cipher = Rijndael.Create();
                cipher.Mode = CipherMode.ECB;
                cipher.Padding = PaddingMode.None;
                using (var encryptor = cipher.CreateEncryptor(key, iv))
                {
                    MemoryStream result = new MemoryStream();
                    try
                    {
                        return encryptor.TransformFinalBlock(data, offset, blockLength);
                    }
                    finally
                    {
                        if (result != null)
                        {
                            result.Dispose();
                        }
                    }
                }
            }
            catch (NotSupportedException exception)
            {
                throw new SUG("不支持的文件格式", exception);
            }
        }

        internal static Stream ExtractPayload(byte[] decryptedHeader, NUG payloadInfo, string outputPath)
        {
            string compressedPath = Path.GetTempFileName();
            Stream output = Stream.Null;
            try
            {
                output = File.Open(outputPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                using (Stream compressed = File.Open(compressedPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    // The decrypted head and the raw remainder are joined in a temp file so that
                    // WYM inflates one continuous compressed stream.
                    compressed.Write(decryptedHeader, 0, (int) GWG.I(decryptedHeader));
                    long copied = 0L;
                    byte[] buffer = UVG.I(0x1000);
                    // Copying stops after BB raw bytes or at the end of the source, whichever
                    // comes first. Data is read in 4096-byte chunks, so the last chunk can run
                    // past BB.
                    while (copied < payloadInfo.Size)
                    {
                        int read = reader.Read(buffer, 0, 0x1000);
                        if (read <= 0)
                        {
                            break;
                        }
                        compressed.Write(buffer, 0, read);
                        copied += (long) read;
                    }
                    compressed.Flush();
                    compressed.Seek(0L, SeekOrigin.Begin);
                    using (WYM inflater = new WYM(compressed))
                    {
                        byte[] chunk = UVG.I(0x1000);
                        int count = 0;
                        while ((count = inflater.Read(chunk, 0, (int) GWG.I(chunk))) > 0)
                        {
                            output.Write(chunk, 0, count);
                        }
                        output.Flush();
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format("EmbeddedSongBuffer Error:{0}", exception));
                output.Dispose();
                throw;
            }
            finally
            {
                File.Delete(compressedPath);
            }
            // The stream is returned open and positioned at its end, so the caller must seek
            // before reading and dispose it before deleting outputPath. An error is traced and
            // thrown on, so Open fails rather than give a library with nothing read.
            return output;
        }

        internal static byte[] Inflate(byte[] data)
        {
            byte[] result = RXG.I;
            string tempPath = Path.GetTempFileName();
            try
            {
                using (Stream tempFile = File.OpenWrite(tempPath))
                {
                    using (MemoryStream source = new MemoryStream(data))
                    {
                        using (WYM inflater = new WYM(source))
                        {
                            byte[] buffer = UVG.I(0x400);
                            int count = 0;
                            while ((count = inflater.Read(buffer, 0, (int) GWG.I(buffer))) > 0)
                            {
                                tempFile.Write(buffer, 0, count);
                            }
                        }
                    }
                }
                using (FileStream inflated = File.OpenRead(tempPath))
                {
                    // The checked cast throws OverflowException for lengths past uint range. It is
                    // caught like any other error, and the RXG.I default is returned.
                    result = UVG.I((int) checked((uint) inflated.Length));
                    inflated.Read(result, 0, (int) GWG.I(result));
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format("DecodeUnhuffmanedTN Error:{0}", exception));
            }
            finally
            {
                File.Delete(tempPath);
            }
            return result;
        }

        internal static byte[] Deflate(byte[] data)
        {
            using (MemoryStream result = new MemoryStream())
            {
                using (MemoryStream source = new MemoryStream(data))
                {
                    // The deflater is disposed before ToArray so that all compressed output is in
                    // result. MemoryStream.ToArray still works after the stream is closed.
                    using (UYM deflater = new UYM(result))
                    {
                        byte[] buffer = UVG.I(0x400);
                        int count = 0;
                        while ((count = source.Read(buffer, 0, (int) GWG.I(buffer))) > 0)
                        {
                            deflater.Write(buffer, 0, count);
                        }
                    }
                }
                return result.ToArray();
            }
        }

        public static LUG GetContent(GUG node, string tag)
        {
            // Throws when XVG.I(node) is null or its Tag differs from tag.
            if ((XVG.I(node) == null) || !string.Equals(XVG.I(node).Tag, tag))
            {
                throw new ArgumentException(string.Format("Root tag must be '{0}'.", tag));
            }
            return YVG.I(node);
        }

        public LUG Header
        {
            get
            {
                return this.header;
            }
        }

        [XmlArray("Nodes")]
        public IList<GUG> Nodes
        {
            get
            {
                return this.nodes;
            }
        }

        [XmlAnyAttribute]
        public Version Version
        {
            get
            {
                // This throws if the bytes at offset 5, with the length given at offset 4, do not
                // parse as a Version.
                return new Version(Encoding.ASCII.GetString(this.header.Data, 5, this.header.Data[4]));
            }
        }

        internal int MaxCryptSize
        {
            get
            {
                // This is a 32-bit value at header offset 80 in header byte order, and the setter
                // writes it back in place.
                return HTG.ef(this.header.Data, 80, this.headerByteOrder);
            }
            set
            {
                ITG.I(this.header.Data, 80, value, this.headerByteOrder);
            }
        }

        public CVG LibraryInfo
        {
            get
            {
                return this.libraryInfo;
            }
        }

        public PlaylistCollection Playlists
        {
            get
            {
                return this.playlists;
            }
        }

        public TrackCollection Tracks
        {
            get
            {
                return this.tracks;
            }
        }

        public ArtistCollection Artists
        {
            get
            {
                return this.artists;
            }
        }

        public AlbumCollection Albums
        {
            get
            {
                return this.albums;
            }
        }

        private int PlaylistHeaderLength
        {
            get
            {
                return 0xd50;
            }
        }

        private int TrackHeaderLength
        {
            get
            {
                // 11.1 and later (12.0 too) give 0x2d4; 11.0 and earlier give 0x288.
                if (this.Version.Major >= 11)
                {
                    if (this.Version.Major > 11 || this.Version.Minor >= 1)
                    {
                        return 0x2d4;
                    }
                }
                return 0x288;
            }
        }

        private int ArtistHeaderLength
        {
            get
            {
                return 0x44;
            }
        }

        private int AlbumHeaderLength
        {
            get
            {
                return 0x4c;
            }
        }

        public string LibraryLocation
        {
            get
            {
                if (nodes.Count <= 0)
                    return string.Empty;
                foreach (GUG node in this.nodes)
                {
                    SectionHeader section = null;
                    try
                    {
                        section = new SectionHeader(node, byteOrder);
                    }
                    catch
                    {
                        continue;
                    }
                    // The first type-4 section that has a child supplies the location. If there is
                    // none, the result is empty.
                    if (section.Type == 4)
                    {
                        if ((XVG.I(node) != null) && (XVG.I(node).Childs.Count > 0))
                        {
                            GUG child = XVG.I(node).Childs[0];
                            // Decoded with Encoding.Default, so the result depends on the
                            // machine's ANSI code page.
                            return Encoding.Default.GetString(QXG.I(child).Data);
                        }
                    }
                }

                return string.Empty;
            }
        }

        private class StringIndexGroup
        {
            public List<HohmKind> Kinds;
            public Dictionary<string, int> Indexes;
            public int NextIndex;
        }

        private class SectionHeader
        {
            private LUG content;
            private GTG byteOrder;

            public SectionHeader(GUG node, GTG byteOrder)
            {
                this.byteOrder = byteOrder;
                this.content = LibraryDatabase.GetContent(node, "msdh");
            }

            public int Type
            {
                get
                {
                    return HTG.ef(this.content.Data, 0, this.byteOrder);
                }
            }
        }

        public class PlaylistCollection : KTG
        {
            private ulong maxPersistentId;
            internal LibraryDatabase library;

            internal PlaylistCollection(LUG content, LibraryDatabase library, GTG byteOrder) : base(content, "MHIT", "MHSD", "IPHA", byteOrder, library.PlaylistHeaderLength)
            {
                this.library = library;
            }

            protected override JTG I(LUG content)
            {
                return new Playlist((GUG) content, this.g, this.j);
            }

            public Playlist CreatePlaylist(string name)
            {
                Playlist playlist = new Playlist((ulong) (this.maxPersistentId + 1), name, this.g, this.j);
                base.BB(playlist);
                return playlist;
            }

            protected override void Z(JTG item)
            {
                base.Z(item);
                // CreatePlaylist uses one above the largest persistent id that has passed through
                // Z.
                this.maxPersistentId = Math.Max(this.maxPersistentId, XXG.I(item).PersistentId);
            }

            public bool ContainsKind(int kind)
            {
                return (this.FindByKind(kind) != null);
            }

            public Playlist FindByPersistentId(ulong persistentId)
            {
                foreach (object item in this)
                {
                    Playlist playlist = XXG.I(item);
                    if (playlist.PersistentId == persistentId)
                    {
                        return playlist;
                    }
                }
                return null;
            }

            public bool RemoveByPersistentId(ulong persistentId)
            {
                return this.el(this.FindByPersistentId(persistentId));
            }

            public Playlist this[int index]
            {
                get
                {
                    return XXG.I(base[index]);
                }
            }

            public Playlist Master
            {
                get
                {
                    foreach (object item in this)
                    {
                        Playlist playlist = XXG.I(item);
                        if (playlist.IsMaster)
                        {
                            return playlist;
                        }
                    }
                    return null;
                }
            }

            public Playlist Kind4
            {
                get
                {
                    return this.FindByKind(4);
                }
            }

            public Playlist Kind2
            {
                get
                {
                    return this.FindByKind(2);
                }
            }

            public Playlist Kind3
            {
                get
                {
                    return this.FindByKind(3);
                }
            }

            public Playlist Kind5
            {
                get
                {
                    return this.FindByKind(5);
                }
            }

            public Playlist Kind6
            {
                get
                {
                    return this.FindByKind(6);
                }
            }

            public Playlist Kind26
            {
                get
                {
                    return this.FindByKind(0x1a);
                }
            }

            public Playlist Kind47
            {
                get
                {
                    Playlist playlist = this.FindByKind(0x2f);
                    if (playlist == null)
                    {
                        // Falls back to kind 0xcd when no kind 0x2f playlist exists.
                        playlist = this.FindByKind(0xcd);
                    }
                    return playlist;
                }
            }

            public Playlist Kind48
            {
                get
                {
                    return this.FindByKind(0x30);
                }
            }

            public Playlist Kind58
            {
                get
                {
                    return this.FindByKind(0x3a);
                }
            }

            public Playlist Kind31
            {
                get
                {
                    return this.FindByKind(0x1f);
                }
            }

            public Playlist Kind10
            {
                get
                {
                    return this.FindByKind(10);
                }
            }

            public Playlist Kind18
            {
                get
                {
                    return this.FindByKind(0x12);
                }
            }

            /// <summary>
            /// Returns the first playlist whose AB equals kind, or null.
            /// </summary>
            public Playlist FindByKind(int kind)
            {
                foreach (object item in this)
                {
                    Playlist playlist = XXG.I(item);
                    if (playlist.DistinguishedKind == kind)
                    {
                        return playlist;
                    }
                }
                return null;
            }

            public Playlist FindByName(string name)
            {
                foreach (object item in this)
                {
                    Playlist playlist = XXG.I(item);
                    if (ZVG.I(playlist.Title, name))
                    {
                        return playlist;
                    }
                }
                return null;
            }

            public Playlist FindSpecialByName(string name)
            {
                foreach (object item in this)
                {
                    Playlist playlist = XXG.I(item);
                    if (ZVG.I(playlist.Title, name))
                    {
                        // The name must match and Z must equal DVG.CB. The first such playlist is
                        // returned.
                        if (playlist.Kind == DVG.CB)
                        {
                            return playlist;
                        }
                    }
                }
                return null;
            }
        }

        public class TrackCollection : KTG
        {
            private int maxTrackId;
            private LibraryDatabase library;

            internal TrackCollection(LUG content, LibraryDatabase library, GTG byteOrder) : base(content, "MHLT", "MHSD", "IPMA", byteOrder, library.TrackHeaderLength)
            {
                this.library = library;
                foreach (object item in this)
                {
                    TrackItem track = TXG.I(item);
                    track.library = library;
                }
            }

            public TrackItem CreateTrack(string name, string location, int size, int duration, short trackNumber, int bitRate, short year, int sampleRate)
            {
                TrackItem track = new TrackItem((int) (this.maxTrackId + 1), OVG.I(), name, this.g, location, size, duration, trackNumber, bitRate, year, sampleRate, this.j);
                this.BB(track);
                return track;
            }

            public TrackItem CreateTrack(string name, string title, string location, int size)
            {
                TrackItem track = new TrackItem((int) (this.maxTrackId + 1), OVG.I(), name, this.g, location, location, size, this.j)
                {
                    Date108 = DateTime.Now
                };
                this.BB(track);
                return track;
            }

            protected override JTG I(LUG content)
            {
                TrackItem track = new TrackItem((GUG) content, this.g, this.j);
                track.library = this.library;
                return track;
            }

            protected override void Z(JTG item)
            {
                TXG.I(item).library = this.library;
                base.Z(item);
                // New tracks take the next number above the largest AB seen here.
                this.maxTrackId = Math.Max(this.maxTrackId, TXG.I(item).Id);
            }

            public bool ContainsTrack(int trackId)
            {
                return (this.FindTrack(trackId) != null);
            }

            public TrackItem FindTrack(int trackId)
            {
                foreach (object item in this)
                {
                    TrackItem track = TXG.I(item);
                    if (track.Id == trackId)
                    {
                        return track;
                    }
                }
                return null;
            }

            public TrackItem FindByPersistentId(ulong persistentId)
            {
                foreach (object item in this)
                {
                    TrackItem track = TXG.I(item);
                    if (track.PersistentId == persistentId)
                    {
                        return track;
                    }
                }
                return null;
            }

            public bool RemoveTrack(int trackId)
            {
                return this.el(this.FindTrack(trackId));
            }

            public TrackItem this[int index]
            {
                get
                {
                    return TXG.I(base[index]);
                }
            }
        }

        public class ArtistCollection : KTG
        {
            private int maxArtistId;

            public ArtistCollection(LUG content, LibraryDatabase library, GTG byteOrder) : base(content, "MHLA", "MHSD", "IPLA", byteOrder, library.ArtistHeaderLength)
            {
            }

            protected override JTG I(LUG content)
            {
                ArtistItem artist = new ArtistItem((GUG) content, this.g, this.j);
                return artist;
            }

            protected override void Z(JTG item)
            {
                base.Z(item);
                this.maxArtistId = Math.Max(this.maxArtistId, VXG.I(item).Id);
            }

            public ArtistItem CreateArtist(string name)
            {
                ArtistItem artist = new ArtistItem((int) (this.maxArtistId + 1), OVG.I(), name, this.g, this.j);
                base.BB(artist);
                return artist;
            }

            public bool ContainsArtist(int artistId)
            {
                return (this.FindArtist(artistId) != null);
            }

            public ArtistItem FindArtist(int artistId)
            {
                foreach (object item in this)
                {
                    ArtistItem artist = VXG.I(item);
                    if (artist.Id == artistId)
                    {
                        return artist;
                    }
                }
                return null;
            }

            public ArtistItem FindArtistByName(string name)
            {
                foreach (object item in this)
                {
                    ArtistItem artist = VXG.I(item);
                    if (string.Equals(artist.Name, name))
                    {
                        return artist;
                    }
                }
                return null;
            }

            public bool RemoveArtist(int artistId)
            {
                return this.el(this.FindArtist(artistId));
            }

            public ArtistItem this[int index]
            {
                get
                {
                    return VXG.I(base[index]);
                }
            }
        }

        public class AlbumCollection : KTG
        {
            private int maxAlbumId;

            public AlbumCollection(LUG content, LibraryDatabase library, GTG byteOrder) : base(content, "MHLP", "MHSD", "IPLP", byteOrder, library.AlbumHeaderLength)
            {
            }

            protected override JTG I(LUG content)
            {
                AlbumItem album = new AlbumItem((GUG) content, this.g, this.j);
                return album;
            }

            public AlbumItem CreateAlbum(string name, ulong persistentId, string artist, string albumArtist)
            {
                int albumId = this.maxAlbumId + 1;
                AlbumItem album = new AlbumItem(albumId, OVG.I(), persistentId, name, this.g, artist, albumArtist, string.Empty, this.j);
                // Albums from this overload always get kind LVG.I, while the other overload takes
                // the kind from the caller.
                album.Kind = LVG.I;
                base.BB(album);
                return album;
            }

            public AlbumItem CreateAlbum(string name, string feedUrl, LVG kind)
            {
                int albumId = this.maxAlbumId + 1;
                AlbumItem album = new AlbumItem(albumId, OVG.I(), 0L, name, this.g, string.Empty, string.Empty, feedUrl, this.j);
                album.Kind = kind;
                base.BB(album);
                return album;
            }

            protected override void Z(JTG item)
            {
                base.Z(item);
                this.maxAlbumId = Math.Max(this.maxAlbumId, UXG.I(item).Id);
            }

            public bool ContainsAlbum(int albumId)
            {
                return (this.FindAlbum(albumId) != null);
            }

            public AlbumItem FindAlbum(int albumId)
            {
                foreach (object item in this)
                {
                    AlbumItem album = UXG.I(item);
                    if (album.Id == albumId)
                    {
                        return album;
                    }
                }
                return null;
            }

            public AlbumItem FindAlbumByKey(string key)
            {
                foreach (object item in this)
                {
                    AlbumItem album = UXG.I(item);
                    string albumKey = album.FeedUrl;
                    // Albums with a null or empty key are never matched.
                    if (!string.IsNullOrEmpty(albumKey))
                    {
                        if (string.Equals(key, albumKey))
                        {
                            return album;
                        }
                    }
                }
                return null;
            }

            public bool RemoveAlbum(int albumId)
            {
                return this.el(this.FindAlbum(albumId));
            }

            public AlbumItem this[int index]
            {
                get
                {
                    return UXG.I(base[index]);
                }
            }
        }
    }
}
