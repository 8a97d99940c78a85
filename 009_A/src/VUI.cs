using System;
using System.Windows.Forms;

namespace A
{
	/// <summary>
	/// Config
	/// </summary>
	public class VUI : LRC
	{
		/// <summary>
		/// Set only by the first VUI constructed; later instances leave it unchanged.
		/// </summary>
		public static VUI Instance;
		/// <summary>
		/// TUI
		/// </summary>
		TUI _askInfo;
		/// <summary>
		/// UUI
		/// </summary>
		UUI _restoreInfo;

		/// <summary>
		/// Initializes a new instance of the class.
		/// </summary>
		/// <param name="ordinal">Ordinal.</param>
		public VUI(string ordinal, UFE ordinalBase, int languageIndex, string StartTime, string RunTimeCount)
			:base(ordinal, languageIndex, StartTime, RunTimeCount)
		{
			if (VUI.Instance == null)
				VUI.Instance = this;
			// Settings casts base.I back to SUI, so this assignment must stay a SUI or that cast
			// throws InvalidCastException.
			base.I = new SUI(this, languageIndex, StartTime, RunTimeCount);
			// Both sections receive this config, so they are created only after base.I is in
			// place.
			_askInfo = new TUI(this);
			_restoreInfo = new UUI(this);
		}
		/// <summary>
		/// Initializes a new instance of the class with default settings.
		/// </summary>
		/// <param name="ordinal">Ordinal.</param>
		public VUI(string ordinal)
			: this(ordinal, UFE.All, 818, string.Empty, string.Empty) { }
		/// <summary>
		/// Gets the general settings.
		/// </summary>
		/// <value>The general settings.</value>
		public SUI Settings
		{
            get
			{
                // Valid only while base.I still holds the SUI assigned in the constructor.
                return (SUI)base.I; 
            }
		}
		/// <summary>
		/// Gets the last ask information.
		/// </summary>
		/// <value>The last ask information.</value>
		public TUI AskInfo
		{
			get { return this._askInfo; }
		}
		/// <summary>
		/// Gets the restore dates.
		/// </summary>
		/// <value>The restore dates.</value>
		public UUI RestoreInfo
		{
			get { return this._restoreInfo; }
		}

		/// <summary>
		/// The config the program made first (Instance), under the name the program's other
		/// classes use.
		/// </summary>
		public static new VUI I
		{
			get { return Instance; }
			set { Instance = value; }
		}

		/// <summary>
		/// The general settings (Settings), under the name the program's other classes use.
		/// </summary>
		public new SUI Z
		{
			get { return Settings; }
		}

		/// <summary>
		/// SUI
		/// </summary>
		public class SUI : DRC
		{
			const string CloseOptionKey = "CloseOption";
			const string CloseAskKey = "CloseAsk";
			const string CloseOptionSavedKey = "CloseOptionSaved";
			const string FirstStartTimeKey = "FirstStartTime";
			const string LastStartTimeKey = "LastStartTime";
			const string RunTimeCountKey = "RunTimeCount";
			const string FirstLaunchKey = "FirstLaunch";
			const string SmartCopyToiTunesShowedKey = "SmartCopyToiTunesShowed";
			const string MaskShownKey = "MaskShown";
			const string GivenFamilyNameStyleKey = "GivenFamilyNameStyle";
			const string DeviceInfoDataKey = "deviceinfodata";
			const string BusinessLimitDeviceEmailKey = "BusinesslimitDeviceEmail";
			const string BusinessLimitDeviceNumKey = "BusinesslimitDeviceNum";
			/// <summary>
			/// Captured once when SUI is constructed, so StartTime stays fixed for the life of the
			/// settings object.
			/// </summary>
			DateTime startTime = DateTime.Now;
			/// <summary>
			/// Initializes a new instance of the class.
			/// </summary>
			/// <param name="xre">Ordinal.</param>
			public SUI(VUI xre, int languageIndex, string time, string run)
				:base(xre, languageIndex, time, run)
			{
			}
			/// <summary>
			/// Gets or sets the close option.
			/// </summary>
			public string CloseOption
			{
                // Returns an empty string until a close option has been stored.
                get { return base.Read("CloseOption", string.Empty); }
				set {base.Write("CloseOption", value); }
			}

			/// <summary>
			/// Gets or sets the close ask setting.
			/// </summary>
			public string CloseAsk
			{
				get {return base.Read("CloseAsk", string.Empty); }
				set {base.Write("CloseAsk", value);}
			}

			/// <summary>
			/// Gets or sets the saved close option.
			/// </summary>
			public string CloseOptionSaved
			{
				get { return base.Read("CloseOptionSaved", string.Empty); }
                set
				{ base.Write("CloseOptionSaved", value); }
			}

            /// <summary>
            /// Gets or sets a value indicating whether this instance is first.
            /// </summary>
            /// <value>
            ///  <c>true</c> if this instance is first; otherwise, <c>false</c>.
            /// </value>
            public bool FirstStart
            {
                // Stored under "FirstStart", a separate key from the "FirstLaunch" flag read by
                // IsFirstLaunch; defaults to false.
                get { return base.Z("FirstStart", false); }
                set { base.Write("FirstStart", value); }
            }

            /// <summary>
            /// Gets or sets a value indicating whether this instance is Mask Shown.
            /// </summary>
            /// <value>
            /// <c>true</c> if this instance is Mask Shown; otherwise, <c>false</c>.
            /// </value>
            public bool MaskShown
            {
                // Defaults to true when nothing is stored, so the mask counts as shown until it is
                // set otherwise.
                get { return ((BRC)base.I).AB(base.DB, "MaskShown", true); }
                set { ((BRC)base.I).Z(base.DB, "MaskShown", value); }
            }

			/// <summary>
			/// Gets or sets the repair wifi count.
			/// </summary>
			public int RepairWifiCount
			{
                // Defaults to 1, not 0, when no count has been stored.
                get { return base.AB("RepairWifiCount", 1); }
                set { base.Write("RepairWifiCount", value); }
			}
			/// <summary>
			/// Gets or sets a value indicating whether this instance is smart copy to iTunes.
			/// </summary>
			/// <value>
			/// <c>true</c> if this instance is smart copy to iTunes; otherwise, <c>false</c>.
			/// </value>
			public bool SmartCopyToiTuned
			{
                get { return ((BRC)base.I).AB(base.DB, "SmartCopyToiTunesShowed", false); }
                set { ((BRC)base.I).Z(base.DB, "SmartCopyToiTunesShowed", value); }
			}
			/// <summary>
			/// Gets or sets a value indicating whether this is the first launch.
			/// </summary>
			/// <value>
			/// <c>true</c> if this is the first launch; otherwise, <c>false</c>.
			/// </value>
			public bool IsFirstLaunch
			{
                // Defaults to true when absent, so FirstStartTime accepts writes until this flag
                // is set to false.
                get { return ((BRC)base.I).AB(base.DB, "FirstLaunch", true); }
                set { ((BRC)base.I).Z(base.DB, "FirstLaunch", value); }
			}

			public DateTime FirstStartTime
			{
                // Reads DateTime.MinValue when no first start time was ever written.
                get { return ((BRC)base.I).EB(base.DB, "FirstStartTime", DateTime.MinValue); }
                set
				{
					// Writes are dropped once IsFirstLaunch is false, which keeps the first
					// recorded time; stored as text to whole seconds, e.g. "2020-03-05 14:07:09".
					if(IsFirstLaunch)
                        ((BRC)base.I).AB(base.DB, "FirstStartTime", value.ToString("yyyy-MM-dd HH:mm:ss"));
				}
			}

			public DateTime LastStartTime
			{
                // Reads the current time when nothing is stored, so an unset value looks like a
                // launch just now.
                get { return ((BRC)base.I).EB(base.DB, "LastStartTime", DateTime.Now); }
                set { ((BRC)base.I).Z(base.DB, "LastStartTime", value); }
			}

			public DateTime StartTime
			{
				get { return this.startTime; }
			}

			public int LengthofStay
			{
				// Days component of RWI.I's result for the session start and the stored first
				// start time.
				get { return RWI.I(StartTime, FirstStartTime).Days; }
			}

			public int RunTimeCount
			{
                // Defaults to 1 when no count has been stored.
                get { return ((BRC)base.I).BB(base.DB, "RunTimeCount", 1); }
                set { ((BRC)base.I).Z(base.DB, "RunTimeCount", value); }
			}

			/// <summary>
			/// The tally of destination devices, "IMEI:count|" entries as KUI stores them.
			/// </summary>
			public string DeviceInfoData
			{
				get { return base.Read(DeviceInfoDataKey, string.Empty); }
				set { base.Write(DeviceInfoDataKey, value); }
			}

			public string BusinessLimitDeviceEmail
			{
				get { return base.Read(BusinessLimitDeviceEmailKey, string.Empty); }
			}

			/// <summary>
			/// The settings under the names the program's other classes use: Z is LastStartTime,
			/// I FirstStartTime, AB RunTimeCount and BB IsFirstLaunch. (AB is also their name for
			/// StartTime, and Z and I for the strings that KUI reads; those callers use the
			/// readable names.)
			/// </summary>
			public new DateTime Z
			{
				get { return LastStartTime; }
				set { LastStartTime = value; }
			}

			public new DateTime I
			{
				get { return FirstStartTime; }
				set { FirstStartTime = value; }
			}

			public new int AB
			{
				get { return RunTimeCount; }
				set { RunTimeCount = value; }
			}

			public bool BB
			{
				get { return IsFirstLaunch; }
			}
		}

		/// <summary>
		/// TUI
		/// </summary>
		public class TUI : CRC
		{
			/// <summary>
			/// Key used in the "LastAskInfo" section.
			/// </summary>
			string discoverLastCheckTimeKey = "DiscoverLastCheckTime";
			/// <summary>
			/// Initializes a new instance of the class.
			/// </summary>
			/// <param name="cfg">Config.</param>
			public TUI(VUI cfg)
				: base(cfg, "LastAskInfo") { }

			/// <summary>
			/// Gets or sets the update check time.
			/// </summary>
			/// <value>
			/// The update check time.
			/// </value>
			public DateTime UpdateCheckTime
			{
				// Defaults to now when absent, so an unset value reads as a check that just
				// happened; stored as text to whole seconds.
				get { return base.BB(discoverLastCheckTimeKey, DateTime.Now); }
				set { base.Write(discoverLastCheckTimeKey, value.ToString("yyyy-MM-dd HH:mm:ss")); }
			}

			public void AddDeviceInfo(string hardwareVersion,string buildVersion)
			{
				base.Write(OVI.I(hardwareVersion, "_", buildVersion), true);
			}

			public bool CheckDeviceInfoExits(string hardwareVersion, string buildVersion)
			{
				// Checks both key orders, so an entry whose two parts were stored the other way
				// round still matches.
				return base.Z(OVI.I(hardwareVersion, "_", buildVersion), false) || base.Z(OVI.I(buildVersion, "_", hardwareVersion), false);
			}
		}

		/// <summary>
		/// UUI
		/// </summary>
		public class UUI : CRC
		{
			const string RestoreiTunesDateKey = "RestoreiTunesDate";

			const string RestoreiTunesMusicDateKey = "RestoreiTunesMusicDate";

			/// <summary>
			/// Initializes a new instance of the class.
			/// </summary>
			/// <param name="cfg">Config.</param>
			public UUI(VUI cfg)
				: base(cfg, "RestoreiTunesDate") { }

			/// <summary>
			/// Gets or sets the date of the restore itunes.
			/// </summary>
			/// <value>
			/// The date of the restore itunes.
			/// </value>
			public DateTime RestoreiTunesDate
			{
				// Reads 1 Jan 1971 when no restore date is stored.
				get { return ((BRC)base.I).EB(base.DB, "RestoreiTunesDate", new DateTime(1971,1,1)); }
				set { ((BRC)base.I).Z(base.DB, "RestoreiTunesDate", value); }
			}

			/// <summary>
			/// Gets or sets the restore itunes music date.
			/// </summary>
			public DateTime RestoreiTunesMusicDate
			{
				get { return ((BRC)base.I).EB(base.DB, "RestoreiTunesMusicDate", new DateTime(1971, 1, 1)); }
				set { ((BRC)base.I).Z(base.DB, "RestoreiTunesMusicDate", value); }
			}
		}
	}
}
