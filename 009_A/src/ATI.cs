using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using MonoMac.Foundation;

using ZALRELIN.Device;

namespace A
{
    [DesignerCategoryAttribute("Code")]
    public partial class ATI : YTI
    {
        #region - WipePhase Constructors -

        /// <summary>
        /// hm marks this phase as the wipe phase.
        /// </summary>
        public ATI(int idx, LMH aDeviceOld, LMH aDeviceNew, KTI aDeviceBackupData) : base(idx, aDeviceOld, aDeviceNew, aDeviceBackupData) 
        {
            hm = YQK.Wipe;
        }

        #endregion - WipePhase Constructors -

        #region - WipePhase Public Methods -

        static public Dictionary<string, string> es = new Dictionary<string, string>();

        /// <summary>
        /// Collects the apps that are to be wiped
        /// </summary>
        protected override void I()
        {
            PhaseTitle = AWM.I(KVI.I(10094), KVI.I(6574));

            int index = 0;
            int wipeIndex = hc + 1;

            // When bit 2 of GB is set, the app named by WB.HC is left out of the task list,
            // compared case-insensitively.
            if (((int)hi.GB & 2) == 2)
            {
                if (hi.WB != null)
                    skippedAppName = hi.WB.HC;
            }

            if (hi.LB != null)
            {
                foreach (object appData in (IEnumerable)hi.LB.AP)
                {
                    UJH package = CXI.I(appData);
                    // Packages with ZC set or with bit 4 of YC set are never wiped. Z() and AB()
                    // use the same filter.
                    var isSys = ((int)package.YC & 4) == 4;
                    if (!package.ZC && !isSys)
                    {
                        if (!string.Equals(package.HC, skippedAppName, StringComparison.OrdinalIgnoreCase))
                        {
                            // Task numbering starts at hc + 1: with hc 4, the first task is 5. hn
                            // sums SC over the listed apps and is returned by BB.
                            AUI wipeTask = new AUI(this, wipeIndex, package.IC, hc, package);
                            hn += ((WIH)package).SC;
                            ((ICollection<PTI>)WipeTaskList).Add(wipeTask);

                            index++;
                            wipeIndex++;
                        }
                    }
                }
            }

            TaskCount = index;
        }

        /// <summary>
        /// Prepares the device and collects the apps of the device
        /// </summary>
        public override void Z()
        {
            this.SubPhase = XTI.Z;

            // Preparation uses the full rule when hk.FB is set. The returned task runs through
            // FE() and is then released.
            var device = IXI.I(hj.LB);
            if (device != null)
            {
                var rule = ZMH.Quick;
                if (hk.FB)
                {
                    rule = ZMH.Full;
                }

                hl = device.CB(rule, null, VVI.I);
                if (hl != null)
                {
                    ((IAsyncTaskEvents)hl).StepChanged += new QNK(OnStepChanged);
                    hl.FE();
                    hl = null;
                }
            }

            // hk.EB stops here, after device preparation and before the package list is read.
            if (hk.EB)
            {
                return;
            }

            wipedBytes = 0;
            // Resyncs the package list when it is not synced, so es and wipedBytes reflect the
            // current packages.
            if (((QJK)hj.LB.AP).SyncState != RJK.Synced)
            {
                FUI.I(KVI.I(10123));
                hl = ((QJK)hj.LB.AP).KB(null, VVI.I);
                hl.FE();
                hl = null;
            }

            TJH apkDevice = hj.LB.AP;
            es.Clear();
            // es is static and cleared on every call. It maps HC to QC for wipeable packages, and
            // the first entry per HC is kept. wipedBytes is summed only for a full wipe.
            for (int i = ((ICollection)apkDevice).Count - 1; i >= 0; i--)
            {
                UJH package = apkDevice[i];
                var noWipe = ((int)package.YC & 4) == 4;
                if (!package.ZC && !noWipe)
                {
                    if (hk.FB)
                    {
                        wipedBytes += ((WIH)package).SC;
                    }

                    if (!es.ContainsKey(package.HC))
                    {
                        es.Add(package.HC, package.QC);
                    }
                }
            }

            SubPhase = XTI.AB;
        }

        /// <summary>
        /// Erases the user applications and their data
        /// </summary>
        public override bool AB()
        {
            // In a full wipe, every wipeable package first runs WT and an LB task, from the last
            // package to the first.
            if (hk.FB)
            {
                TJH total = hj.LB.AP;
                for (int i = ((ICollection)total).Count - 1; i >= 0; --i)
                {
                    UJH temp = total[i];
                    if (!temp.ZC)
                    {
                        if (((int)temp.YC & 4) != 4)
                        {
                            ((XVD)temp).WT();

                            hl = ((YJK)temp).LB(null, VVI.I);
                            hl.FE();
                            hl = null;
                        }
                    }
                }
            }
            SubPhase = XTI.AB;

            SubPhase = XTI.BB;
            foreach (PTI item in (IEnumerable<PTI>)WipeTaskList)
            {
                AUI task = HYI.I(item);

                // hk.EB stops before the next app and returns false.
                if (hk.EB)
                {
                    return false;
                }

                hp = task;

                // Uninstall target app
                if (!skipUninstall)
                {
                    ((PTI)hp).State = QTI.AB;
                    hp.totalSteps = 1;
                    hp.finishedSteps = 0;
                    UJH appin = CXI.I(((PTI)hp).Handle);

                    XHH para = new XHH((XIH)appin, false);
                    hl = null;
                    // Looks the package up by a rebuilt identifier and uninstalls it. The loop
                    // ends when FE() returns true, when the package is missing, or when no task is
                    // returned. After a failure VT() runs, and the uninstall repeats only when
                    // retryUninstall is set.
                    while (true)
                    {
                        string result = OVI.I(YTK.I(OVI.I(((WIH)appin).GC, KVI.I(794), appin.HC), '_'), KVI.I(10192), ((XIH)appin).LC);
                        UJH appin2 = hj.LB.AP.JB(result);

                        hl = appin2 == null ? null : appin2.WB((ZYJ)para, ZJH.None, AKH.Normal, new BKK(UninstallProgressHandle), VVI.I);
                        if (appin2 == null || hl == null)
                        {
                            break;
                        }

                        ZJK appImport = IYI.I(appin2);
                        if (appImport != null)
                        {
                            appImport.TD(appin);
                        }

                        ((NMK)hl).ZE += new ProgressChangedEventHandler(OnTaskProgressChanged);

                        if (hl.FE())
                        {
                            hl = null;
                            break;
                        }

                        ((XVD)appin2).VT();
                        hl = null;

                        if (!retryUninstall)
                        {
                            break;
                        }
                    }
                    // hr is raised once per app after its loop, whatever the result.
                    hp.finishedSteps++;
                    hl = null;
                }
                else
                {
                    ((PTI)hp).State = QTI.EB;
                }

                if (((PTI)hp).State == QTI.FB)
                {
                    // Update total progress
                    this.UpdateProgress(1, true);
                }
            }

            // When the low two bits of OB equal 1, a final device task runs, and SubPhase becomes
            // DB only if that task succeeds. Otherwise DB is set at once. For example, OB 5 gives
            // 5 & 3 = 1.
            if (((int)((UJK)hj.LB.AP).OB & 3) == 1)
            {
                MMK asyncEvent = ((TJK)hj.LB.AP).LB(new BKK(OnTaskCompleted), VVI.I);
                hl = asyncEvent;
                if (asyncEvent != null)
                {
                    if (asyncEvent.FE())
                    {
                        this.SubPhase = XTI.DB;
                    }
                }
                hl = null;
            }
            else
            {
                this.SubPhase = XTI.DB;
            }

            return true;
        }

        #endregion - WipePhase Public Methods -

        /// <summary>
        /// Progress changed event handle
        /// </summary>
        private void UninstallProgressHandle(object sender, CKK e)
        {
            // IB runs on the main thread.
            InvokeOnMainThread(new NSAction(() =>
            {
                IB(sender, e);
            }));
        }

        /// <summary>
        /// Maps known error codes to a message. Any other code returns value unchanged.
        /// </summary>
        public static string HB(int errorCode, string value)
        {
            string errorDescription = string.Empty;

            switch (errorCode)
            {
                case 8:
                    errorDescription = AWM.I(KVI.I(10195), KVI.I(10234));
                    break;

                case 13:
                    errorDescription = AWM.I(KVI.I(10265), KVI.I(10316));
                    break;

                case 22:
                    errorDescription = AWM.I(KVI.I(10359), KVI.I(10412));
                    break;

                case 16:
                    errorDescription = AWM.I(KVI.I(10457), KVI.I(10498));
                    break;

                case 12:
                    errorDescription = AWM.I(KVI.I(10531), KVI.I(10602));
                    break;

                case 11:
                    errorDescription = AWM.I(KVI.I(10665), KVI.I(10726));
                    break;

                case 15:
                    errorDescription = AWM.I(KVI.I(10779), KVI.I(10814));
                    break;

                case 5:
                    errorDescription = AWM.I(KVI.I(10841), KVI.I(10892));
                    break;

                case 17:
                    errorDescription = AWM.I(KVI.I(10935), KVI.I(10998));
                    break;

                case 26:
                    errorDescription = AWM.I(KVI.I(11053), KVI.I(11126));
                    break;

                case 27:
                    errorDescription = AWM.I(KVI.I(11191), KVI.I(11250));
                    break;

                case 28:
                    errorDescription = AWM.I(KVI.I(11301), KVI.I(11364));
                    break;

                case 29:
                    errorDescription = AWM.I(KVI.I(11419), KVI.I(11472));
                    break;

                case 6:
                    errorDescription = AWM.I(KVI.I(11517), KVI.I(11578));
                    break;

                case 24:
                    errorDescription = AWM.I(KVI.I(11631), KVI.I(11702));
                    break;

                default:
                    errorDescription = value;
                    break;
            }

            return errorDescription;
        }

        #region - WipePhase Public Properties -

        /// <summary>
        /// Total size of the apps to wipe
        /// </summary>
        public override long BB
        {
            get { return hn; }
        }

        /// <summary>
        /// Size of the wiped app documents
        /// </summary>
        public override long CB
        {
            get { return wipedBytes; }
        }

        #endregion - WipePhase Public Properties -

        #region - WipePhase Private Members -

        private long wipedBytes;
        private bool retryUninstall;
        private bool skipUninstall;
        private string skippedAppName = KVI.I(11767);

        #endregion - WipePhase Private Members -
    }
}
