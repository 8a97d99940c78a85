using System;
using System.Collections.Generic;

using System.Diagnostics;
using System.IO;
using ZALRELIN.Device;

namespace A {
    /// <summary>
    /// Scans the device's folder tree for picture files and groups them into albums held in a DFK.
    /// </summary>
    class CFK : AOH, VMH, WJK, UJK, QJK, TJK, GJH, IJH
    {

        /// <summary>
        /// Compared with a lowercased extension that has no dot, so every entry must be lowercase
        /// and have no dot.
        /// </summary>
        private static string[] Extensions = new string[] { MGK.I(4498), MGK.I(4505), MGK.I(4514), MGK.I(4521), MGK.I(4528),
                                                MGK.I(4535), MGK.I(4542), MGK.I(4551), MGK.I(4558) };

		private DFK folders;
		private UEK device;
        private RJK syncState = RJK.None;
        private int syncVersion = 0;

        public CFK(UEK device)
        {
        	this.device = device;
			this.folders = new DFK(this);
        }

        public MMK KB(BKK callback, object state)
        {
            // Default depth of 50 and no filter.
            return this.KB(50, null, callback, state);
        }

        public MMK KB(int depth, WMH filter, BKK callback, object state)
        {
			// Set before the task starts, so callers see Synchronizing as soon as KB returns.
			this.syncState = RJK.Synchronizing;
			RLK rlk = new RLK(new DLK(this.GZ), null, callback, state);
			bool b = rlk.FB();
            return rlk;
        }

		private bool GZ(RLK task, object state)
		{
			// The lock lets only one scan run at a time. Albums are cleared first, so each scan
			// rebuilds them from scratch.
			lock (this){
				string sRoot = MGK.I(4224);
				this.folders.ListClear();
				// A zero handle marks the scan as Failed. The finally block hands the handle back
				// to device.VB even when it is zero or the walk throws.
				IntPtr ip = this.device.VB();
				try {
					if (ip != IntPtr.Zero) {
						this.GZ(sRoot, ip);
						this.syncState = RJK.Synchronized;
					}
					else {
						this.syncState = RJK.Failed;
					}
				}
				catch (Exception ex) {
					this.syncState = RJK.Failed;
					Trace.WriteLine(ex.Message);
					Trace.WriteLine(ex.StackTrace);
				}
				finally {
					bool b = this.device.VB(ip);
				}
				// Bumped after every attempt, successful or not, so watchers can tell that a scan
				// finished.
				this.syncVersion++;
			}
			return this.syncState == RJK.Synchronized;
		}

		/// <summary>
		/// Recursive walk. For each folder entry it picks an album, adds the qualifying files, and
		/// then descends into that folder.
		/// </summary>
		internal void GZ(string path, IntPtr handle)
		{
			JMH[] jmhs = this.device.RB(path, handle);
			foreach (JMH jmh in jmhs) {
				if (jmh.EB) {
					string sPath = jmh.Z;
					DOH doh = null;
					QJH algum = this.GetCategory(sPath);
					// Every QJH.I folder shares one album: the first one that already exists, or a
					// new one made here.
					if (algum == QJH.I) {
						doh = this.folders.GZ();
						if (doh == null) {
							string s = sPath;
							string[] s_ = s.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
							// Paths with more than three segments keep only the first three. For
							// example, "a\b\c\d" keeps a, b and c.
							if (s_.Length > 3) {
								s = MGK.I(4224) + string.Join(MGK.I(4106), s_, 0, 3);
							}
							doh = this.folders.GZ(Path.GetFileName(s), s, algum);
						}
                    }
                    else {
                        // Other categories get one album per folder path. It is reused when the
                        // path matches, ignoring case.
                        doh = this.folders.GZ(jmh, algum);
                    }
					JMH[] jmhs2 = this.device.QB(sPath, handle);
					foreach (JMH jmh2 in jmhs2) {
						if (!jmh2.EB) {
							// A file is added only if bit 1 of BB is set, its size is above zero,
							// and its extension is in Extensions.
							if (((int)jmh2.BB & 1) == 1) {
								if (jmh2.AB > 0) {
									if (GZ(jmh2.I)) {
										Trace.WriteLine(MGK.I(4396) + jmh2.Z);
										BOH boh = ((FFK)doh).IT.GZ(jmh2, this.device);
										((XVD)boh).YQ();
									}
								}
							}
						}
					}
                    // Empty albums get VT and the rest get YQ. A shared QJH.I album is checked
                    // again for every folder that maps to it.
                    if (((System.Collections.ICollection)doh.IT).Count == 0)
                    {
                        ((XVD)doh).VT();
                    }
                    else
                    {
                        ((XVD)doh).YQ();
                    }
                    this.GZ(jmh.Z, handle);
				}
			}
		}

		internal static bool GZ(string fileName)
		{
			string extension = Path.GetExtension(fileName).TrimStart('.').ToLower();
			foreach (string s in CFK.Extensions) {
				if (s == extension) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The suffix test comes first, so a path ending in that suffix is None even if it also
		/// contains one of the two markers.
		/// </summary>
		private QJH GetCategory(string path)
        {
			if (path.EndsWith(MGK.I(4425))) {
				return QJH.None;
			}
			string s = MGK.I(4444);
			if (path.Contains(s)) {
				return QJH.I;
			}
			s = MGK.I(4475);
			if (path.Contains(s)) {
				return QJH.I;
			}
			return QJH.Z;
		}

		public EOH PS {
			get { return this.folders; }
        }

        public int YL
        {
			get {
				int num = 0;
				// Every album is cast to FFK before its items are counted.
				foreach (var v in this.folders) {
					FFK ffk = v as FFK;
					num += ffk.IT.Count;
				}
				return num;
			}
        }

        public UEK OD {
			get { return this.device; }
        }

        public VJK OB {
            get { return VJK.NA; }
        }

        public SJK PB {
            get { return SJK.Z; }
        }

        public RJK SyncState {
			get { return this.syncState; }
        }

		public int SyncVersion {
			get {
				return this.syncVersion;
			}
		}

		#region 不支持
		/// <summary>
		/// These members are not supported here: they throw NotSupportedException or return null.
		/// </summary>
		public INH WL {
            get { return null; }
        }

        public MMK AB(BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public MMK BB(ZMH item, BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public MMK LB(BKK callback, DKK filter, object state)
        {
            throw new NotSupportedException();
        }

        public MMK LB(BKK callback, object state)
        {
            throw new NotSupportedException();
        }

        public string[] GB
        {
            get { return Extensions; }
        }
        public OIH HB
        {
            get { return null; }
        }
        public JJH IB
        {
            get { return JJH.Partition; }
        }
        #endregion
    }
}
