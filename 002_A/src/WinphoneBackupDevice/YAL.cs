using System;
using System.Text;
using System.Threading;
using System.Drawing;

using System.Diagnostics;

using A;

namespace WinphoneBackupDevice
{
    class YAL : LMH, IDisposable, ZAL
    {
        RYD myDevice;
        RXK contactDevice;
        VXK calllogDevice;
        JAL officenoteDevice;
        AAL downloadcenterDevice;
        OZK iedownloadDevice;
        RAL voicememoDevice;
        JZK parameterDevice;
        OAL miscfileDevice;
        UXK identifiedContactDevice;
        JQH apc_mtp;
        NZK connectionService;
        string serialNumber;
        string identifier_serail;
        bool bIsRunAtPOBRA;

        /// <summary>
        /// For an attached phone: the serial number comes from the device descriptor, and the MTP
        /// connection is opened later, when the device-change event arrives.
        /// </summary>
        public YAL(AEL aeL)
        {
            handle = new AutoResetEvent(false);
            bIsRunAtPOBRA = false;
            serialNumber = ((PZD)aeL).ZD.XU.OB;

            OUK.I(string.Format("Device {0} ; bulk out {1} ; bulk in {2} ; interrupt {3}",
                serialNumber,
                ((PZD)aeL).ZD.XU.XB,
                ((PZD)aeL).ZD.XU.WB,
                ((PZD)aeL).ZD.XU.GB), NUK.Info);

            // Removing before adding keeps each handler attached exactly once, even if the same
            // device object passes through this constructor twice.
            myDevice = aeL;
            ((VYD)myDevice).RD -= new HZD(myDevice_DeviceChanged);
            ((VYD)myDevice).RD += new HZD(myDevice_DeviceChanged);
            ((VYD)myDevice).WD -= new EventHandler(myDevice_DeviceRemoved);
            ((VYD)myDevice).WD += new EventHandler(myDevice_DeviceRemoved);
        }
        /// <summary>
        /// Field initializers run before either constructor body, so the parameterless constructor
        /// also gets an unsignalled event.
        /// </summary>
        AutoResetEvent handle = new AutoResetEvent(false);

        /// <summary>
        /// The flag makes PC return at once instead of waiting for a connection; no device events
        /// are subscribed here.
        /// </summary>
        public YAL()
        {
            bIsRunAtPOBRA = true;
            myDevice = new QXK(this, string.Empty);
        }

        /// <summary>
        /// Markup characters plus control characters 0x00 to 0x08, 0x0B, 0x0C and 0x0E to 0x1F. Tab,
        /// line feed and carriage return are not listed and pass through.
        /// </summary>
        static readonly char[] XMLEncodeCharacters = new char[] { '<', '>', '&', '\'', '"'
,'\x00','\x01','\x02','\x03','\x04','\x05','\x06','\x07','\x08','\x0B','\x0C','\x0E','\x0F'
,'\x10','\x11','\x12','\x13','\x14','\x15','\x16','\x17','\x18','\x19','\x1A','\x1B','\x1C','\x1D','\x1E','\x1F'};
        static bool InCharGroup(char c, char[] charGroup)
        {
            foreach (char ch in charGroup)
            {
                if (c == ch)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// XML 编码 , 过滤异常字符
        /// </summary>
        public static string EncodeXml(string strSource, char chrDest)
        {
            // Null input yields an empty string. Listed characters are replaced one for one, not
            // escaped, so the output is as long as the input: EncodeXml("a<b&c", '_') gives "a_b_c".
            if (strSource == null) return string.Empty;
            StringBuilder stringBuilder = new StringBuilder(strSource.Length);
            for (int iIndex = 0; iIndex < strSource.Length; iIndex++)
            {
                char chChar = strSource[iIndex];

                //check to see it's in the substitute list
                if (InCharGroup(chChar, XMLEncodeCharacters))
                {
                    //matched...so substitute
                    stringBuilder.Append(chrDest);
                }
                else
                {
                    //not matched so just append it...
                    stringBuilder.Append(chChar);
                }
            }
            //return the resulting string
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Closes the connection only if a serial number was read and a connection was opened.
        /// </summary>
        void myDevice_DeviceRemoved(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(serialNumber))
            {
                if (apc_mtp != null)
                {
                    IQH.I(apc_mtp);
                    apc_mtp = null;
                }
            }
        }
        void myDevice_DeviceChanged(object sender, IZD e)
        {
            Trace.WriteLine(string.Format("Device lost connecting"));
            // Only DEVICEFILTER changes open the connection; the trace above is written for every
            // change type.
            if (e.I == ZYD.DEVICEFILTER)
            {
                // A null result is logged as a duplicate device ID.
                apc_mtp = IQH.I(serialNumber, GDL.I);
                if (apc_mtp != null)
                {
                    if (apc_mtp.I.Count == 0)
                    {
                        Trace.WriteLine(string.Format("Hub device connected count is zero!"));
                    }
                }
                else
                {
                    Trace.WriteLine(string.Format("Open fail! Have the same deviceID " + serialNumber));
                }

                // Set even when opening failed, so a caller blocked in PC wakes and reads null
                // instead of waiting out the full timeout. An AutoResetEvent releases a single
                // waiter and then resets itself.
                handle.Set();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Closes an open connection, detaches the device events and closes the wait handle.
        /// </summary>
        void Dispose(bool bIsRelease)
        {
            if (bIsRelease)
            {
                if (apc_mtp != null)
                {
                    Trace.WriteLine(string.Format("Close device!"));
                    IQH.I(apc_mtp);
                    apc_mtp = null;
                }
                VYD vydDevice = myDevice as VYD;
                if (vydDevice != null)
                {
                    vydDevice.RD -= new HZD(myDevice_DeviceChanged);
                    vydDevice.WD -= new EventHandler(myDevice_DeviceRemoved);
                }
                handle.Close();
            }
        }
        #region  Public function
        public bool Reset()
        {
            MMK apfError = myDevice.UB(CZD.Reboot, IntPtr.Zero, NZD.None,
                null, GBL.I);
            return apfError.FE();
        }
        public bool QC()
        {
            // Reading MC creates the connection service on first use; the result is true whatever
            // VB does.
            MC.VB();
            return true;
        }
        public Bitmap CB()
        {
            return null;
        }
        #endregion

        public RYD AC
        {
            get{return myDevice;}
        }
        RYD LMH.AC
        {
            get
            {
                return myDevice;
            }
        }
        public JQH PC
        {
            get
            {
                // Blocks for up to 10 seconds until DeviceChanged has tried to open the
                // connection, and can still return null after the timeout. Every call made while
                // the connection is null waits again. After the parameterless constructor it
                // returns at once, opening the connection with the id the plug-in's entry (ABL.I)
                // gave as OC.
                if (apc_mtp == null)
                {
                    if (!bIsRunAtPOBRA)
                    {
                        handle.WaitOne(10000);//wait 10 seconds
                    }
                    else if (!string.IsNullOrEmpty(identifier_serail))
                    {
                        apc_mtp = IQH.I(identifier_serail, GDL.I);
                    }
                }

                return apc_mtp;
            }
        }

        internal NZK MC
        {
            get
            {
                if (connectionService == null)
                {
                    connectionService = new NZK(this);
                }
                return connectionService;
            }
        }

        internal UXK IdentifiedContactDevice
        {
            get
            {
                if (identifiedContactDevice == null)
                {
                    // Built with the identifier current at first access; the OC setter replaces it
                    // when a different identifier is set later.
                    identifiedContactDevice = new UXK(this, identifier_serail);
                }
                return identifiedContactDevice;
            }
        }

        public RJH LB
        {
            get { return null; }
        }

        public CKH SB
        {
            get { return null; }
        }

        public NKH TB
        {
            get
            {
                if (contactDevice == null)
                {
                    contactDevice = new RXK(this);
                }
                return contactDevice;
            }
        }

        public NMH GB
        {
            get
            {
                NMH mDEVICECONNECTION_FLAGS = NMH.DEVICECONNECTION_FLAG_TRIGGERABLE | NMH.DEVICECONNECTION_FLAG_HAS_SUBMODES | NMH.DEVICECONNECTION_FLAG_SUPPORTS_SERIES;
                // WDL.I is an "as AEL" cast, so the triggerable, submode and series flags are
                // added only for an AEL device. MULTIPLE is always set.
                if(WDL.I(myDevice)!=null)
                {
                    return NMH.DEVICECONNECTION_FLAG_MULTIPLE|mDEVICECONNECTION_FLAGS;
                }
                return NMH.DEVICECONNECTION_FLAG_MULTIPLE; 
            }
        }

        public VKH ZB
        {
            get
            {
                if (calllogDevice == null)
                {
                    calllogDevice = new VXK(this);
                }
                return calllogDevice;
            }
        }

        public GIH WB
        {
            get { return null; }
        }
        HIH LMH.NC
        {
            get
            {
                return NC;
            }
        }
        public JZK NC
        {
            get
            {
                if (parameterDevice == null)
                {
                    parameterDevice = new JZK(this);
                    // KB runs once, right after creation, so every caller gets an instance that
                    // has already been through it.
                    parameterDevice.KB(null, GBL.I);
                }
                return parameterDevice;
            }
        }

        HMH LMH.MC
        {
            get
            {
                return MC;
            }
        }

        public bool AB
        {
            get { return true; }
        }

        public HJH RB
        {
            get { return null; }
        }

        public VNH PB
        {
            get
            {
                if (iedownloadDevice == null)
                {
                    iedownloadDevice = new OZK(this);
                }
                return iedownloadDevice;
            }
        }

        public AOH OB
        {
            get
            {
                if (downloadcenterDevice == null)
                {
                    downloadcenterDevice = new AAL(this);
                }
                return downloadcenterDevice;
            }
        }

        public QNH QB
        {
            get
            {
                if (voicememoDevice == null)
                {
                    voicememoDevice = new RAL(this);
                }
                return voicememoDevice;
            }
        }

        public JOH NB
        {
            get
            {
                if (officenoteDevice == null)
                {
                    officenoteDevice = new JAL(this);
                }
                return officenoteDevice;
            }
        }

        public BPH XB
        {
            get { return null; }
        }
        EPH LMH.YB
        {
            get
            {
                return YB;
            }
        }
        public OAL YB
        {
            get
            {
                if (miscfileDevice == null)
                {
                    miscfileDevice = new OAL(this);
                }
                return miscfileDevice;
            }
        }

        public GOH JB
        {
            get { return null; }
        }

        public string OC
        {
            get { return identifier_serail; }
            set
            {
                // On the first assignment, when the old identifier is null or empty and no contact
                // device was built yet, nothing is rebuilt and the lazy getter picks up the new
                // value later. A different value after that builds a new contact device at once,
                // even if none existed yet. The same value keeps the existing one.
                if(!string.IsNullOrEmpty(identifier_serail) || identifiedContactDevice != null)
                {
                    if(!string.Equals(identifier_serail, value))
                    {
                        identifiedContactDevice = new UXK(this, value);
                    }
                }
                identifier_serail=value;
            }
        }
    }
}
