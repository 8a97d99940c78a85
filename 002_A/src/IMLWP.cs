/*
 * Parses a file record from a binary buffer into a new IZK on every Parse call and writes any
 * embedded file body to disk. After the base parser consumes the header, DB walks
 * length-type-payload blocks, counting bytes against this.RecordSize. The blocks carry the path, the size,
 * the path type and, in type 7, either the body size or the body itself. Record returns the last
 * record built.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace A {
    internal class HZK<T0> : ZALRELIN.WindowsPhone.SyncServices.RecordParser<T0> where T0 : class {
        IZK record;

        public HZK(string name)
            : base(name) {
        }

        public override int Parse(byte[] buffer, int offset) {
            try {
                offset = base.Parse(buffer, offset);
                // Counts bytes against this.RecordSize starting at 7; each block adds 3 header bytes plus
                // its payload.
                int parsedLength = 7;
                int blockLength;
                long fileSize = 0;
                this.record = new IZK();
                while (parsedLength < this.RecordSize) {
                    blockLength = BitConverter.ToInt16(buffer, offset);
                    offset += 2;
                    byte blockType = buffer[offset];
                    offset++;
                    // Only positive lengths are bounds-checked here; the -1 length of a file body
                    // is checked against the remaining buffer below.
                    if (blockLength > 0 && offset + blockLength > buffer.Length) {
                        break;
                    }
                    switch (blockType) {
                        case 1:
                            this.record.Path = Encoding.UTF8.GetString(buffer, offset, blockLength).Trim('\0');
                            break;
                        case 3:
                            // Type 3 gives a 32-bit size, which is later replaced by the body
                            // length if a body is written.
                            this.record.Size = BitConverter.ToInt32(buffer, offset);
                            break;
                        case 5:
                            this.record.PathType = Encoding.UTF8.GetString(buffer, offset, blockLength);
                            break;
                        case 6:
                            break;
                        case 7:
                            // Type 7 with length -1 carries the body, sized by an earlier type 7
                            // block that held a 64-bit length. An out-of-range size returns at
                            // once without writing anything.
                            if (blockLength == -1) {
                                if (fileSize < 0 || fileSize > buffer.Length - offset) {
                                    return offset;
                                }
                                if (!string.IsNullOrEmpty(this.record.Path)) {
                                    // Each body goes into a new GUID-named folder, so files with
                                    // the same name from different records do not collide.
                                    string folder = YTK.I(LRC.Z, EBL.I(1946), Guid.NewGuid().ToString().Replace(EBL.I(1975), string.Empty));
                                    if (!Directory.Exists(folder)) {
                                        Directory.CreateDirectory(folder);
                                    }
                                    string localPath = Path.Combine(folder, Path.GetFileName(this.record.Path));
                                    // An existing file at the target is deleted before being
                                    // created again.
                                    if (File.Exists(localPath)) {
                                        File.Delete(localPath);
                                    }
                                    using (FileStream stream = new FileStream(localPath, FileMode.Create, FileAccess.ReadWrite)) {
                                        byte[] data = new byte[fileSize];
                                        Array.Copy(buffer, offset, data, 0, data.Length);
                                        stream.Write(data, 0, data.Length);
                                        this.record.Size = fileSize;
                                        this.record.LocalPath = localPath;
                                    }
                                }
                            }
                            else {
                                // A type 7 block with a positive length stores the body size for
                                // the following -1 block.
                                fileSize = BitConverter.ToInt64(buffer, offset);
                            }
                            break;
                    }
                    if (blockLength > 0) {
                        parsedLength += 3 + blockLength;
                        offset += blockLength;
                    }
                    else if (blockType == 7) {
                        parsedLength += 3 + (int)fileSize;
                        offset += (int)fileSize + (this.RecordSize - parsedLength);
                        parsedLength = this.RecordSize;
                    }
                }
                return offset;
            }
            catch (Exception ex) {
                // Exceptions are traced, and the offset reached so far is returned.
                Trace.WriteLine(IBL.I(EBL.I(1680), ex.Message));
                return offset;
            }
        }

        internal override T0 Record {
            get {
                return this.record as T0;
            }
        }
    }

    internal class IZK {

        public string Path {
            get;
            set;
        }
        public long Size {
            get;
            set;
        }
        public string PathType {
            get;
            set;
        }
        public string LocalPath {
            get;
            set;
        }
    }

}
