namespace Syromex.PhoneCare
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using Syromex.Multimedia.MetaTags;

    /// <summary>
    /// Presents a caller-supplied stream to AbstractMetaFile under a given name.
    /// </summary>
    internal class VirtualFileAbstraction : AbstractMetaFile.IFileAbstraction
    {
        private string _name;
        private Stream _stream;

        public VirtualFileAbstraction(string name, Stream stream)
        {
            _name = name;
            _stream = stream;
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public Stream ReadStream
        {
            get
            {
                return _stream;
            }
        }

        /// <summary>
        /// Reads and writes use the same stream object, so they share one position.
        /// </summary>
        public Stream WriteStream
        {
            get
            {
                return _stream;
            }
        }

        /// <summary>
        /// Nothing is closed here, so the caller who passed the stream keeps ownership and must
        /// dispose of it.
        /// </summary>
        public void CloseStream(Stream stream)
        {
        }
    }

    internal class GetVolumeInfo
    {
        private static Dictionary<string, int> _mimeTypesList;
        private static Dictionary<string, int> _mimeTypesList2;

        public GetVolumeInfo()
        {
        }

        /// <summary>
        /// Builds a number from the extension's character codes, written as hex. For "song.mp3":
        /// "MP3" + "00" = "MP300", then 4d 50 33 30 30, which gives 0x4D50333030. A missing
        /// extension gives "00", which is 0x3030.
        /// </summary>
        public static long GetFileHeaderFeature(string filename)
        {
            long num;
            try
            {
                string str = Path.GetExtension(filename).ToUpper().Trim();
                if (str.StartsWith("."))
                {
                    str = str.Substring(1);
                }
                // The two added characters mean even an empty extension yields a parseable string.
                str = str + "00";
                string str2 = string.Empty;
                int num2 = 0;
                while (num2 < str.Length)
                {
                    char ch = str[num2];
                    // Each character is written in hex without padding, so every character in the
                    // printable range adds exactly two digits.
                    str2 = str2 + Convert.ToString((int)ch, 0x10);
                    num2++;
                }
                // At most 16 hex digits fit in a long, so an extension of more than six characters
                // makes ToInt64 throw. Exactly six can give a negative result.
                num = Convert.ToInt64(str2, 0x10);
            }
            catch (Exception exception1)
            {
                throw exception1;
            }
            return num;
        }

        /// <summary>
        /// Returns false once a new rate has been applied and true when nothing was changed: file
        /// is null, max &lt; min, or SetRateAbility refuses the rate.
        /// </summary>
        public static bool ModifyRate(FileType_t file, int min, int max)
        {
            if (file != null && max >= min)
            {
                // The seed comes from a fresh Guid, so calls made close together do not repeat the
                // same sequence. Next excludes max, and when min equals max the result is min.
                int num = new Random(Guid.NewGuid().GetHashCode()).Next(min, max);
                if (WavUtility.SetRateAbility(file, num))
                {
                    // When FlacUtility.Singleton yields an object for this file, that object's
                    // ModifyRate is used instead of file.UpdateRate.
                    if (FlacUtility.Singleton(file) != null)
                    {
                        FlacUtility.Singleton(file).ModifyRate();
                    }
                    else
                    {
                        file.UpdateRate();
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads eight random bytes as a long in the machine's byte order, so any value in the full
        /// long range can come back.
        /// </summary>
        public static long GetOnlyNum()
        {
            byte[] buffer = new byte[8];
            Guid guid4 = Guid.NewGuid();
            new Random(guid4.GetHashCode()).NextBytes(buffer);
            long num = BitConverter.ToInt64(buffer, 0);
            if (num + 0x2710L <= 0x7fffffffffffffffL)
            {
                if (num - 0x2710L >= -9223372036854775808L)
                {
                    return num;
                }
                return (num + 0xf4240L);
            }
            return (num - 0xf4240L);
        }

        /// <summary>
        /// Any exception from parsing is shown to the user and turned into null, so callers must
        /// check for null.
        /// </summary>
        public static AbstractMetaFile ReadFile(string name, Stream ds)
        {
            try
            {
                return AbstractMetaFile.Create(new VirtualFileAbstraction(name, ds));
            }
            catch (Exception exception1)
            {
                ProcWin.Show("VolumeReplayGainException:" + exception1.Message, CMM.Error);
                return null;
            }
        }

        /// <summary>
        /// extension must include the leading dot and is matched case-insensitively. When flag is
        /// true, a short upper-case name is returned instead of the MIME string. Groups 4 and 5
        /// ignore flag. An unknown extension throws ArgumentException.
        /// </summary>
        public static string GetTheMimeType(string extension, bool flag)
        {
            string key = extension.ToLower();
            if (key != null)
            {
                int num;
                // The table is built on first use and then reused for every later call.
                if (_mimeTypesList == null)
                {
                    Dictionary<string, int> dic = new Dictionary<string, int>(9) {
                        { ".bmp", 7 },
                        { ".gif", 0 },
                        { ".jpg", 1 },
                        { ".jpeg", 2 },
                        { ".png", 8 },
                        { ".tif", 3 },
                        { ".tiff", 4 },
                        { ".wav", 5 },
                        { ".flac", 6 }
                    };
                    _mimeTypesList = dic;
                }
                if (_mimeTypesList.TryGetValue(key, out num))
                {
                    switch (num)
                    {
                        case 0:
                            if (!flag)
                            {
                                return "image/gif";
                            }
                            return "GIF";

                        case 1:
                            if (!flag)
                            {
                                return "image/jpg";
                            }
                            return "JPG";

                        case 2:
                            if (!flag)
                            {
                                return "image/jpeg";
                            }
                            return "JPEG";

                        case 3:
                            if (!flag)
                            {
                                return "image/tif";
                            }
                            return "TIFF";

                        case 4:
                            return "image/tiff";

                        case 5:
                            return "audio/wav";

                        case 6:
                            if (!flag)
                            {
                                return "audio/flac";
                            }
                            return "FLAC";

                        case 7:
                            if (!flag)
                            {
                                return "image/bmp";
                            }
                            return "BMP";

                        case 8:
                            if (!flag)
                            {
                                return "image/png";
                            }
                            return "PNG";
                    }
                }
            }
            throw new ArgumentException("not supportedExtension:" + extension);
        }

        /// <summary>
        /// Uses the same extension table as GetTheMimeType but keeps it in its own cache. Unknown
        /// extensions throw ArgumentException.
        /// </summary>
        public static string GetMimeType(string extension)
        {
            string key = extension.ToLower();
            if (key != null)
            {
                int num;
                if (_mimeTypesList2 == null)
                {
                    Dictionary<string, int> dic = new Dictionary<string, int>(9) {
                        { ".bmp", 7 },
                        { ".gif", 0 },
                        { ".jpg", 1 },
                        { ".jpeg", 2 },
                        { ".png", 8 },
                        { ".tif", 3 },
                        { ".tiff", 4 },
                        { ".wav", 5 },
                        { ".flac", 6 }
                    };
                    _mimeTypesList2 = dic;
                }
                if (_mimeTypesList2.TryGetValue(key, out num))
                {
                    switch (num)
                    {
                        case 0:
                            return "image/gif";

                        case 1:
                            return "image/jpg";

                        case 2:
                            return "image/jpeg";

                        case 3:
                            return "image/tif";

                        case 4:
                            return "image/tiff";

                        case 5:
                            return "audio/wav";

                        case 6:
                            return "audio/flac";

                        case 7:
                            return "image/bmp";

                        case 8:
                            return "image/png";
                    }
                }
            }
            throw new ArgumentException("not supportedExtension:" + extension);
        }

        public static void FinishDownload(Stopwatch stopwatch)
        {
        }

        public static void FinishDownload(Stopwatch stopwatch, string msg)
        {
        }
    }
}
