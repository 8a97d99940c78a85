using System;
using System.IO;
using MYJ = A.LYJ;
using UYJ = A.TYJ;

namespace A {
    internal class NZK : HMH {
        YAL device;
        public NZK(YAL owner) {
            device = owner;
        }
        public void VB() {
        }
        public Stream DB(string path, PUK mode, FileOptions options) {
            // Read opens an existing file. Write and ReadWrite create the file or truncate an
            // existing one, with ReadWrite letting others read meanwhile; any other mode returns
            // null.
            switch (mode) {
                case PUK.Read:
                    return File.OpenRead(path);
                case PUK.Write:
                    return File.Create(path);
                case PUK.ReadWrite:
                    return File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            }
            return null;
        }

        public IMH UB {
            get {
                return new MZK();
            }
        }
        class MZK : IMH {
            public string I(string basePath, string relativePath) {
                if (!string.IsNullOrEmpty(basePath)) {
                    if (!string.IsNullOrEmpty(relativePath)) {
                        char z = this.Z;
                        char[] separator = new char[] { z };
                        // One leading separator is stripped because Path.Combine returns the
                        // second argument alone when it is rooted. For example, base C:\data with
                        // \a.txt becomes C:\data\a.txt. An empty base returns the relative path
                        // unchanged, and an empty relative path returns the base.
                        if (relativePath.StartsWith(new string(separator)))
                            relativePath = relativePath.Substring(1, relativePath.Length - 1);
                        return Path.Combine(basePath, relativePath);
                    }
                    else {
                        return basePath;
                    }
                }
                else {
                    return relativePath;
                }
            }
            public char Z {
                get {
                    return Path.DirectorySeparatorChar;
                }
            }
        }

        public MMK Z(string path, VYJ target, BKK callback, object state) {
            RLK rlk = NYJ.I(new MYJ(path), target, callback, state);
            rlk.FB();
            return rlk;
        }
        public MMK I(string path, ZYJ source, BKK callback, object state) {
            RLK rlk = NYJ.I(source, new UYJ(path), callback, state);
            rlk.FB();
            return rlk;
        }
    }
}
