/*
 * Keeps a phone's media list: OZK owns a file list (PZK) and a group list (UZK) and rebuilds both
 * when loaded. BB routes Load and Reload to KB unless the state is already Synced. KB starts a
 * task that runs ParseItems, which works under syncRoot: it clears both lists, turns each
 * supported device entry into a file item, accepts the changes, then reloads the groups and calls
 * FE on the result. PZK adds items either from packages or from paths, giving each path-added file
 * a unique name in its folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using ZALRELIN.Device;

namespace A {
    internal class OZK : VNH,
        YMH,
        WJK,
        UJK,
        QJK,
        TJK,
        FJH,
        EJH,
        IJH {

        private YAL device;
        private PZK files;
        private UZK groups;
        private List<string> extensions;
        private int syncVersion;
        protected RJK syncState;
        /// <summary>
        /// Serializes ParseItems runs, so two loads cannot clear and refill the lists at the same
        /// time.
        /// </summary>
        object syncRoot = new object();

        public OZK(YAL owner) {
            this.device = owner;
            this.files = new PZK(this);
            this.groups = new UZK(this);
            this.extensions = new List<string>();
            // GB hands out a copy of this list, so callers cannot change it through GB.
            this.extensions.AddRange(new string[] { ".jpg", ".jpeg", ".png", ".mp3", ".mp4", ".wmv" });
        }

        private bool IsSupported(string path) {
            bool flag = false;
            string extension = System.IO.Path.GetExtension(path);
            foreach (string current in this.extensions) {
                if (string.Compare(extension, current, true) == 0) {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        public YAL GZ {
            get { return this.device; }
        }

        public MMK AB(BKK callback, object state) {
            return null;
        }

        public MMK BB(ZMH actionType, BKK callback, object state) {
            switch (actionType) {
                case ZMH.Load:
                case ZMH.Reload:
                    // A synced collection answers with a GMK built with true instead of parsing
                    // again; otherwise KB starts a fresh parse.
                    if (this.SyncState == RJK.Synced) {
                        GMK GMK = new GMK(true, callback, state);
                        return GMK;
                    }
                    return this.KB(callback, state);
                case ZMH.Save:
                    // AB always returns null, so Save yields no task.
                    return this.AB(callback, state);
            }
            // Any action other than Load, Reload or Save throws.
            throw new ArgumentOutOfRangeException("actionType");
        }

        public MMK CB(ZMH actionType, BKK callback, object state) {
            return null;
        }

        public LNH SI {
            get {
                return this.groups;
            }
        }

        public WNH KL {
            get {
                return this.files;
            }
        }

        public YNH UI {
            get {
                return null;
            }
        }

        public YNH VI {
            get {
                return null;
            }
        }

        public YNH WI {
            get {
                return null;
            }
        }

        public string[] GB {
            get {
                return this.extensions.ToArray();
            }
        }

        public RJK SyncState {
            get {
                return this.syncState;
            }
        }

        public int SyncVersion {
            get {
                return this.syncVersion;
            }
        }

        public SJK PB {
            get { return SJK.Phone; }
        }

        public OIH HB {
            get { return MYH.AB(UFE.Windows_Phone); }
        }

        public JJH IB {
            get { return JJH.CircleRecord; }
        }

        protected bool ParseItems(RLK task, object state) {
            bool flag = false;
            object obj = this.syncRoot;
            lock (obj) {
                this.files.ListClear();
                this.groups.Clear();
                // Syncing is set inside the lock before parsing, and the state ends as Synced or
                // Failed before the lock is released.
                this.syncState = RJK.Syncing;

                if (this.device.PC.I != null) {
                    // A null or empty device list leaves flag false, so the state becomes Failed
                    // with both lists cleared.
                    if (this.device.PC.I.Count > 0) {
                        Trace.WriteLine(string.Format("{0}: Start parsing phone.", "Music"));

                        // Success depends only on the list being non-empty, even if no entry
                        // passes the extension filter.
                        flag = true;
                        List<KQH> list = this.device.PC.I();
                        foreach (KQH messageDevice in list) {
                            if (this.IsSupported(messageDevice.BB)) {
                                // Entries that VCL.I cannot convert (a null result) are skipped.
                                KSH fileDevicePackage = VCL.I(messageDevice);
                                if (fileDevicePackage != null) {
                                    this.files.JB(fileDevicePackage);
                                }
                            }
                        }

                        // Changes are accepted once, after all additions, rather than per item.
                        this.files.AcceptChanges();

                        MMK mmk = this.groups.KB(null, GBL.I);
                        mmk.FE();

                        Trace.WriteLine(string.Format("{0}: Complete parsing phone.", "Music"));
                    }
                }
                
                if (flag) {
                    this.syncState = RJK.Synced;
                }
                else {
                    this.syncState = RJK.Failed;
                }
                // Bumped on every run, successful or not, so SyncVersion changes whenever a parse
                // finishes.
                this.syncVersion++;
            }

            return flag;
        }

        public MMK KB(BKK callback, object state) {
            // The task runs ParseItems with callback and state passed through, and FB is called
            // before the task is returned.
            RLK rlk = new RLK(new DLK(this.ParseItems), null, callback, state);
            rlk.FB();
            return rlk;
        }

        public VJK OB {
            get { return VJK.Music; }
        }

        // A save of the library is that of its playlists: files are copied in and out at once.
        public MMK LB(BKK callback, object state) {
            return this.groups.LB(callback, state);
        }

        public MMK LB(BKK callback, DKK itemHandler, object state) {
            return this.groups.LB(callback, itemHandler, state);
        }
    }
}

namespace A {
    /// <summary>
    /// A list of RZK items; the explicit WNH members forward to the base list methods.
    /// </summary>
    internal class PZK : ZALRELIN.Device.DataItemList<RZK, XNH>, WNH {
        OZK owner;
        public PZK(OZK collection) {
            this.owner = collection;
        }

        public OZK GZ {
            get { return this.owner; }
        }

        public XNH JB(KSH package) {
            RZK RZK = new RZK(this, package);
            Add(RZK);
            return RZK;
        }

        private bool ContainsPath(string path) {
            foreach (RZK current in this) {
                if (current.NC == path) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a file name, not a path. For dir/a.jpg, when dir/a.jpg and dir/a1.jpg are
        /// already listed, it tries a1.jpg, then a2.jpg, and returns a2.jpg.
        /// </summary>
        private string GetUniqueName(string filePath) {
            int i = 1;
            string path = System.IO.Path.GetDirectoryName(filePath);
            // Backslashes become forward slashes, so candidates match the slash-separated NC paths
            // that JB stores.
            path = path.Replace('\\', '/');
            string extension = System.IO.Path.GetExtension(filePath);
            string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(filePath);

            string text = $"{fileNameWithoutExtension}{extension}";

            while (true) {
                if (!ContainsPath($"{path}/{text}")) {
                    break;
                }
                text = $"{fileNameWithoutExtension}{i}{extension}";
                i++;
            }
            return text;
        }

        public XNH JB(string path) {
            string text = System.IO.Path.GetFileName(path);
            text = YAL.EncodeXml(text, '_');

            string arg ;
            // While YB is not Synced, the folder comes from the first device entry plus a fixed
            // suffix; once YB is Synced, it comes from YB.GZ.
            if(this.owner.GZ.YB.SyncState != RJK.Synced )
                arg = (this.owner.GZ.PC.I[0] as KQH).I + EBL.I(2381);
            else
                arg = this.owner.GZ.YB.GZ;
            path = $"{arg}/{text}";
            text = this.GetUniqueName(path);
            path = $"{arg}/{text}";

            // New items start with size 0. JC holds the unique name, and NC holds the full
            // slash-joined path that lookups and uniqueness checks use.
            RZK RZK = new RZK(this, path, 0);
            RZK.JC = text;
            RZK.NC = path;
            Add(RZK);
            return RZK;
        }

        public XNH JB(string path, MediaCategoryType categoryType) {
            return JB(path);
        }

        /// <summary>
        /// Linear search by NC; returns null when no item matches.
        /// </summary>
        public XNH UD(string path) {
            foreach (RZK current in this) {
                if (current.NC == path) {
                    return current;
                }
            }
            return null;
        }

        public XNH UD(object id) {
            foreach (RZK current in this) {
                // id is cast to string, so a non-string id throws InvalidCastException, while a
                // null id matches items whose WC is null.
                if (current.WC == (string)id) {
                    return current;
                }
            }
            return null;
        }

        bool WNH.TL(XNH item) {
            return Contains(item);
        }

        void WNH.Clear() {
            Clear();
        }

        bool WNH.UL(XNH item) {
            return Remove(item);
        }

        void WNH.RemoveAt(int index) {
            RemoveAt(index);
        }

        XNH WNH.this[int index] {
            get { return base[index]; }
        }
    }
}
