using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

using MonoMac.Foundation;
using MonoMac.AppKit;

using ZALRELIN.Device;

namespace A
{
    public partial class YSI : NSObject
    {
        #region Consructors

        /// <summary>
        /// Drives one wipe run for one device. The run starts at InitialStep with the default level
        /// and with stage at RSI.I, which this class reads as "no stage running".
        /// </summary>
        public YSI()
        {
            wipeLevel = DefaultWipeLevel;
            step = InitialStep;
            stage = RSI.I;
        }

        /// <summary>
        /// Runs only if I() was never called, since I() suppresses finalization.
        /// </summary>
        ~YSI()
        {
            Dispose(false);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Precondition: wipeDevice must already be set by CB, because its Z is read without a null
        /// check. iOS wipe objects are disposed here before the reference is dropped.
        /// </summary>
        public void I()
        {
            if (wipeDevice.Z.DR == UFE.iOS)
            {
                var wipeIOSDevice = FYI.I(wipeDevice);
                wipeIOSDevice.Dispose();
            }

            wipeDevice = null;

            Dispose(true);
            // Dispose(true) has already run, so the finalizer must not run it again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Warns about a lost device only while a stage is running, that is while stage is not RSI.I.
        /// On iOS the warning is suppressed while disConnect is set during the expected reboot. On
        /// Android it is suppressed once the run reached EndStep.
        /// </summary>
        public void Z()
        {
            if (stage != RSI.I)
            {
                if (device.NC.DR == UFE.iOS && !disConnect)
                {
                    this.InvokeOnMainThread(new NSAction(ShowReConnentMessage));
                }
                else if (step != EndStep && device.NC.DR == UFE.Android)
                {
                    this.InvokeOnMainThread(new NSAction(ShowUnlockMessage));
                }
            }
        }

        /// <summary>
        /// True only when the FirstStep stage has completed, which sets isLocalFileError, and the
        /// run has reached EndStep.
        /// </summary>
        public bool ov()
        {
            if (step == EndStep && isLocalFileError)
                return true;

            return false;
        }

        /// <summary>
        /// Removing the handler before adding it leaves a single subscription, however often this
        /// is called, so one disconnect is handled once.
        /// </summary>
        public void I(LMH currentDevice, UQK handler, WipeLevel level)
        {
            device = currentDevice;
            wipeLevel = level;
            eq = handler;

            ((VYD)device.AC).PD -= new EventHandler(OnDeviceDisconnected);
            ((VYD)device.AC).PD += new EventHandler(OnDeviceDisconnected);
        }

        /// <summary>
        /// Creates the platform wipe object and then shows the wipe view. On iOS, the FindMyPhone
        /// warning appears only when the OS version is known, DYI.I reports it as newer, and an
        /// account value is present. InvokeOnMainThread waits, so the warning is dismissed before
        /// the view opens.
        /// </summary>
        public void CB()
        {
            try
            {
                // Create new instance
                if (device.NC.DR == UFE.Android)
                {
                    GUI.BB(KVI.I(9666), KVI.I(9711));
                    wipeDevice = new HHJ(device);
                }
                else if (device.NC.DR == UFE.iOS)
                {
                    GUI.BB(KVI.I(9666), KVI.I(9762));

                    bool noVersion = string.IsNullOrEmpty(device.NC.OSVersion);
                    bool isNewVersion = false;
                    // An unparsable version makes new Version throw. The catch leaves isNewVersion
                    // false, so the warning is skipped instead of aborting the method.
                    try
                    {
                        isNewVersion = DYI.I(new Version(device.NC.OSVersion), new Version(KVI.I(9821)));
                    }
                    catch (Exception)
                    {
                    }

                    bool noAccount = string.IsNullOrEmpty(device.YB.YO.CB);
                    if (!noVersion && isNewVersion && !noAccount)
                    {
                        this.InvokeOnMainThread(new NSAction(ShowFindMyPhoneMessage));
                    }

                    wipeDevice = new YBJ(device);
                }

                this.InvokeOnMainThread(new NSAction(ShowWipeView));
            }
            catch (Exception ex)
            {
                isLocalFileError = false;
                OUK.I(QVI.I(KVI.I(9828), ex.ToString()), NUK.Error);
            }
        }

        public void Z(object sender, EventArgs e)
        {
            StartWipe();
        }

        /// <summary>
        /// Runs the final action only after the run reached EndStep. It completes the current row,
        /// switches stage to RSI.EB and starts FinalActionCategory on a new HHJ, the type CB creates
        /// for Android.
        /// </summary>
        public void AB(object sender, EventArgs e)
        {
            if (step == EndStep)
            {
                UpdateState((int)stage, LRK.Completed, 100);
                stage = RSI.EB;
                UpdateState((int)stage, LRK.Processing, 1);

                wipeDevice = new HHJ(device);
                AsyncTaskA = wipeDevice.BB.I(wipeLevel, FinalActionCategory, new BKK(Handle_FinalActionTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                ((NMK)AsyncTaskA).ZE += new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
            }
        }

        #endregion

        #region Event hander

        /// <summary>
        /// Ignored once a run has finished, so a later disconnect cancels nothing.
        /// </summary>
        void OnDeviceDisconnected(object sender, EventArgs e)
        {
            if (!isFinished)
                BB();
        }

        /// <summary>
        /// On Android, a disconnect after EndStep is expected and kept. On iOS, any disconnect seen
        /// here cancels the run.
        /// </summary>
        public void BB()
        {
            if (wipeDevice.Z.DR == UFE.Android)
            {
                if (step != EndStep)
                    CancelWipe();
            }
            else if (wipeDevice.Z.DR == UFE.iOS)
            {
                CancelWipe();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Resets to InitialStep and stops the held task, so the next run starts without a leftover
        /// task.
        /// </summary>
        public void I(EventArgs e)
        {
            this.step = InitialStep;

            // Release memory of last wipe task
            if (this.AsyncTaskA != null)
            {
                AsyncTaskA.AB();
                AsyncTaskA = null;
            }
        }

        public void Z(EventArgs args)
        {
            this.step = InitialStep;

            // Release memory of last wipe task
            if (this.AsyncTaskA != null)
            {
                AsyncTaskA.AB();
                this.AsyncTaskA = null;
            }
        }

        /// <summary>
        /// Android refuses to start unless the device is connected and not locked, and it runs
        /// Prepare first; its completion starts the Start stage. iOS skips the lock check, shows
        /// the progress view and runs Start directly.
        /// </summary>
        private void StartWipe()
        {
            if (wipeDevice == null)
                return;

            isWiping = true;
            isEsc = false;

            if (wipeDevice.Z.DR == UFE.Android)
            {
                bool isLocked = true;
                bool isCanceled = false;

                // A missing, disconnected or non-Android device counts as locked, so the wipe does
                // not start and no prompt is shown.
                if (device == null || !device.AC.BD || device.NC.DR != UFE.Android)
                    isLocked = true;
                else
                    isLocked = CheckDeviceLocked(out isCanceled);

                if (isCanceled || isLocked)
                    return;

                KNC taskFactory = wipeDevice.BB;
                if (taskFactory == null)
                    return;

                AsyncTaskA = taskFactory.I(wipeLevel, PrepareCategory, new BKK(Handle_PrepareTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
            }
            else if (wipeDevice.Z.DR == UFE.iOS)
            {
                stage = RSI.Z;
                isWiping = true;

                KNC taskFactory = wipeDevice.BB;
                if (taskFactory == null)
                    return;

                this.InvokeOnMainThread(new NSAction(ShowProgressView));
                AsyncTaskA = taskFactory.I(wipeLevel, StartCategory, new BKK(wipeAsyncTasks_Completed), new ONC(asyncTasks_StepChanged), VVI.I);
                ((NMK)AsyncTaskA).ZE += new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
            }
        }

        /// <summary>
        /// Loops while the device reports a lock code and shows an alert each time. An answer of 1
        /// rechecks the device, and any other answer cancels. Returns true if the device is still
        /// locked; canceled is true only when the user gave up. InvokeOnMainThread waits for the
        /// delegate to finish, so retry is set before the loop reads it.
        /// </summary>
        private bool CheckDeviceLocked(out bool canceled)
        {
            bool userCanceled = false;
            WMF androidDevice = PVI.I(device.NC);
            int lockCode = 0;

            if (androidDevice != null)
            {
                lockCode = GetLockCode(androidDevice);
                if (lockCode != 0)
                {
                    bool retry = false;
                    while (lockCode != 0)
                    {
                        this.InvokeOnMainThread(new NSAction(delegate()
                        {
                            NSAlert alert = null;
                            if (lockCode == -35 || lockCode == -37)
                            {
                                alert = eq.PB(ERK.DeviceLocked);
                            }
                            else if (androidDevice.SY)
                            {
                                alert = eq.PB(ERK.ActivationLocked);
                            }

                            retry = alert.RunModal() == 1;
                            userCanceled = !retry;
                        }));

                        if (retry)
                            lockCode = GetLockCode(androidDevice);
                        else
                            break;
                    }
                }
            }

            canceled = userCanceled;
            return lockCode != 0;
        }

        /// <summary>
        /// Flags are checked in the order SY (-31), HY (-37), NY (-35), so SY wins when several are
        /// set. 0 means the device is not locked.
        /// </summary>
        private int GetLockCode(WMF androidDevice)
        {
            int code = 0;
            if (androidDevice.SY)
                code = -31;
            else if (androidDevice.HY)
                code = -37;
            else if (androidDevice.NY)
                code = -35;
            else
                code = 0;
            return code;
        }

        /// <summary>
        /// Does nothing until a handler is bound. er is passed along with every update.
        /// </summary>
        private void UpdateState(int item, LRK state, int progress)
        {
            if (this.eq != null)
            {
                this.eq.GD(item, state, progress, this.er);
            }
        }

        /// <summary>
        /// Completion handlers move onto the main thread so that state and UI change there. A set
        /// isEsc drops the result and stops the held task. Codes -35 and -31 show their alert and
        /// then rerun Unlock. Any other failure marks every stage failed and stops. Success moves
        /// on to Prepare.
        /// </summary>
        private void Handle_UnlockTaskCompleteEvent(object sender, CKK e)
        {
            BeginInvokeOnMainThread(new NSAction(delegate()
            {
                try
                {
                    if (isEsc)
                    {
                        if (AsyncTaskA != null)
                        {
                            AsyncTaskA.AB();
                            AsyncTaskA = null;
                        }
                        return;
                    }

                    // The finished task is released before a follow-up starts, so AsyncTaskA names
                    // only the task in flight.
                    AsyncTaskA = null;
                    AKK result = e.IB;

                    if (result == AKK.Failed)
                    {
                        if (((ONK)e).JB == -35)
                        {
                            this.InvokeOnMainThread(new NSAction(delegate()
                            {
                                NSAlert alert = eq.PB(ERK.DeviceLocked);
                                alert.RunModal();
                            }));
                        }
                        else if (((ONK)e).JB == -31)
                        {
                            this.InvokeOnMainThread(new NSAction(delegate()
                            {
                                NSAlert alert = eq.PB(ERK.ActivationLocked);
                                alert.RunModal();
                            }));
                        }
                        else
                        {
                            if (AsyncTaskA != null)
                            {
                                AsyncTaskA.AB();
                                AsyncTaskA = null;
                            }
                            isWiping = false;
                            isEsc = true;
                            this.InvokeOnMainThread(new NSAction(ShowAllStagesFailed));
                            return;
                        }

                        KNC retryFactory = wipeDevice.BB;
                        if (retryFactory == null)
                            return;

                        AsyncTaskA = retryFactory.I(wipeLevel, UnlockCategory, new BKK(Handle_UnlockTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                    }
                    else if (result == AKK.Success)
                    {
                        KNC taskFactory = wipeDevice.BB;
                        if (taskFactory == null)
                            return;

                        AsyncTaskA = taskFactory.I(wipeLevel, PrepareCategory, new BKK(Handle_PrepareTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        /// <summary>
        /// A failed Prepare asks the user: answer 0 stops, and anything else reruns Prepare.
        /// Success switches stage to RSI.Z, opens the progress view and starts the Start stage, the
        /// same sequence the iOS branch of StartWipe runs.
        /// </summary>
        private void Handle_PrepareTaskCompleteEvent(object sender, CKK e)
        {
            BeginInvokeOnMainThread(new NSAction(delegate()
            {
                try
                {
                    if (isEsc)
                    {
                        if (AsyncTaskA != null)
                        {
                            AsyncTaskA.AB();
                            AsyncTaskA = null;
                        }
                        return;
                    }

                    AsyncTaskA = null;
                    AKK result = e.IB;

                    if (result == AKK.Failed)
                    {
                        int answer = -1;
                        this.InvokeOnMainThread(new NSAction(delegate()
                        {
                            NSAlert alert = eq.PB(ERK.WipeFailed);
                            answer = alert.RunModal();
                        }));

                        if (answer == 0)
                            return;

                        KNC retryFactory = wipeDevice.BB;
                        if (retryFactory == null)
                            return;

                        AsyncTaskA = retryFactory.I(wipeLevel, PrepareCategory, new BKK(Handle_PrepareTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                    }
                    else if (result == AKK.Success)
                    {
                        stage = RSI.Z;

                        KNC taskFactory = wipeDevice.BB;
                        if (taskFactory == null)
                            return;

                        eq.JC();
                        UpdateState((int)stage, LRK.Processing, 1);
                        AsyncTaskA = taskFactory.I(wipeLevel, StartCategory, new BKK(wipeAsyncTasks_Completed), new ONC(asyncTasks_StepChanged), VVI.I);
                        ((NMK)AsyncTaskA).ZE += new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
                    }
                }
                catch (Exception)
                {
                }
            }));
        }

        private void CancelWipe()
        {
            if (AsyncTaskA != null)
            {
                AsyncTaskA.AB();
                AsyncTaskA = null;
            }

            isWiping = false;
            isLocalFileError = false;
            isEsc = true;
        }

        private void KillProcesses()
        {
            List<string> processNames = new List<string>();
            processNames.Add(KVI.I(9879));
            processNames.Add(KVI.I(9934));

            Dictionary<string, Process> runningProcesses = new Dictionary<string, Process>();
            Process[] processes = Process.GetProcesses();
            for (int i = 0; i < processes.Length; i++)
            {
                Process process = processes[i];
                if (processNames.Contains(process.ProcessName.ToLower()))
                {
                    runningProcesses.Add(process.ProcessName, process);
                }
            }

            if (runningProcesses.Count > 0)
            {
                foreach (KeyValuePair<string, Process> item in runningProcesses)
                {
                    item.Value.Kill();
                }
            }
        }

        /// <summary>
        /// Progress is clamped for display. 0 or 1 is not sent, since each stage already starts at
        /// 1. Values from 2 to 99 pass through, and 100 or more shows as 99, so only a completion
        /// handler reports 100. On iOS, while stage is RSI.CB (the reboot stage), 100 also shows as
        /// 99.
        /// </summary>
        private void asyncTasks_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (isEsc)
            {
                if (AsyncTaskA != null)
                {
                    AsyncTaskA.AB();
                    AsyncTaskA = null;
                }
                return;
            }

            if (stage != RSI.I)
            {
                this.InvokeOnMainThread(new NSAction(delegate()
                {
                    if (wipeDevice.Z.DR == UFE.iOS)
                    {
                        if (stage == RSI.CB)
                        {
                            if (e.ProgressPercentage == 100)
                            {
                                this.UpdateState((int)this.stage, LRK.Processing, 99);
                                return;
                            }
                        }
                    }

                    if (e.ProgressPercentage > 1 && e.ProgressPercentage < 100)
                    {
                        this.UpdateState((int)this.stage, LRK.Processing, e.ProgressPercentage);
                    }
                    else if (e.ProgressPercentage >= 100)
                    {
                        // sometimes, asynctask progress bar never reach 100%
                        this.UpdateState((int)this.stage, LRK.Processing, 99);
                    }
                }));
            }
        }

        /// <summary>
        /// Records the step the task reached; wipeAsyncTasks_Completed branches on it to choose the
        /// next stage.
        /// </summary>
        private void asyncTasks_StepChanged(object sender, PNC e)
        {
            step = e.DataType;

            if (isEsc)
            {
                if (AsyncTaskA != null)
                {
                    AsyncTaskA.AB();
                    AsyncTaskA = null;
                }
                return;
            }
        }

        /// <summary>
        /// Chains the staged tasks by the step the finished task reached: FirstStep starts
        /// SecondCategory under stage RSI.AB, SecondStep starts ThirdCategory under RSI.BB, and
        /// ThirdStep starts FinishCategory under RSI.CB on Android or FinalActionCategory under
        /// RSI.EB on iOS. A failed stage is reported but does not stop the chain. The progress
        /// handler is detached from the finished task, the sender, which may end before AsyncTaskA
        /// holds it.
        /// </summary>
        private void wipeAsyncTasks_Completed(object sender, CKK e)
        {
            try
            {
                ((NMK)sender).ZE -= new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
                AsyncTaskA = null;

                if (isEsc)
                {
                    return;
                }

                switch (step)
                {
                    case FirstStep:
                        isLocalFileError = true;

                        if (e.IB == AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Completed, 100);
                        }
                        else if (e.IB != AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Failed, 100);
                        }

                        stage = RSI.AB;
                        this.UpdateState((int)stage, LRK.Processing, 1);

                        AsyncTaskA = wipeDevice.BB.I(wipeLevel, SecondCategory, new BKK(wipeAsyncTasks_Completed), new ONC(asyncTasks_StepChanged), VVI.I);
                        break;

                    case SecondStep:
                        if (e.IB == AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Completed, 100);
                        }
                        else if (e.IB != AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Failed, 100);
                        }

                        stage = RSI.BB;
                        this.UpdateState((int)stage, LRK.Processing, 1);
                        AsyncTaskA = wipeDevice.BB.I(wipeLevel, ThirdCategory, new BKK(wipeAsyncTasks_Completed), new ONC(asyncTasks_StepChanged), VVI.I);
                        break;

                    case ThirdStep:
                        if (e.IB == AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Completed, 100);
                        }
                        else if (e.IB != AKK.Success)
                        {
                            this.UpdateState((int)stage, LRK.Failed, 100);
                        }

                        if (wipeDevice.Z.DR == UFE.Android)
                        {
                            stage = RSI.CB;
                            this.UpdateState((int)stage, LRK.Processing, 1);
                            AsyncTaskA = wipeDevice.BB.I(wipeLevel, FinishCategory, new BKK(Handle_WipeSDCardTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                        }
                        else if (wipeDevice.Z.DR == UFE.iOS)
                        {
                            stage = RSI.EB;
                            this.UpdateState((int)stage, LRK.Processing, 1);
                            AsyncTaskA = wipeDevice.BB.I(wipeLevel, FinalActionCategory, new BKK(Handle_WipeInternalStorageTaskOfIOSCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                        }
                        break;
                }

                // Add ProgressChanged in here to avoid iteratively output some information
                if (AsyncTaskA != null)
                {
                    ((NMK)AsyncTaskA).ZE += new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// This is the last Android stage. A stopped run (isEsc) has already released the task, so
        /// only a failure is still reported. Success sets EndStep, after which BB and Z() treat a
        /// disconnect as expected. The task is the sender: it may end before AsyncTaskA holds it.
        /// </summary>
        private void Handle_WipeSDCardTaskCompleteEvent(object sender, CKK e)
        {
            if (isEsc)
            {
                if (e.IB != AKK.Success)
                {
                    this.UpdateState((int)stage, LRK.Failed, 100);
                    HandleWipeFailed();
                }
                return;
            }

            ((NMK)sender).ZE -= new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
            AsyncTaskA = null;

            if (e.IB == AKK.Success)
            {
                this.step = EndStep;
                if (wipeDevice.Z.DR == UFE.Android)
                {
                    this.InvokeOnMainThread(new NSAction(ShowWipeDoneView));
                }
            }
            else if (e.IB != AKK.Success)
            {
                UpdateState((int)stage, LRK.Failed, 100);
                HandleWipeFailed();
            }
        }

        /// <summary>
        /// isFinished is set only if a run was in progress. Resetting stage to RSI.I stops further
        /// progress updates and prompts.
        /// </summary>
        private void HandleWipeFinished()
        {
            if (isWiping)
            {
                isWiping = false;
                isFinished = true;
            }

            stage = RSI.I;
            isLocalFileError = false;
            this.InvokeOnMainThread(new NSAction(ShowWipeSucceeded));
        }

        private void HandleWipeFailed()
        {
            if (isWiping)
            {
                isWiping = false;
                isFinished = true;
            }

            isLocalFileError = false;
            stage = RSI.I;
            this.InvokeOnMainThread(new NSAction(ShowWipeFailed));
        }

        /// <summary>
        /// Success starts the reboot task under stage RSI.CB, which is why the progress handler caps
        /// RSI.CB at 99 on iOS.
        /// </summary>
        private void Handle_WipeInternalStorageTaskOfIOSCompleteEvent(object sender, CKK e)
        {
            if (isEsc)
            {
                if (AsyncTaskA != null)
                {
                    AsyncTaskA.AB();
                    AsyncTaskA = null;
                }
                return;
            }

            if (e.IB == AKK.Success)
            {
                this.UpdateState((int)stage, LRK.Completed, 100);
                stage = RSI.CB;
                AsyncTaskA = wipeDevice.BB.I(wipeLevel, RebootCategory, new BKK(Handle_RebootTaskCompleteEvent), new ONC(asyncTasks_StepChanged), VVI.I);
                ((NMK)AsyncTaskA).ZE += new ProgressChangedEventHandler(asyncTasks_ProgressChanged);
            }
            else if (e.IB != AKK.Success)
            {
                this.UpdateState((int)stage, LRK.Failed, 100);
                this.HandleWipeFailed();
            }
        }

        /// <summary>
        /// BeginInvokeOnMainThread returns at once, so the reboot task's thread is not held while
        /// the user is asked.
        /// </summary>
        private void Handle_RebootTaskCompleteEvent(object sender, CKK e)
        {
            BeginInvokeOnMainThread(new NSAction(WaitForDeviceReconnect));
        }

        private void Handle_FinalActionTaskCompleteEvent(object sender, CKK e)
        {
            if (e.IB != AKK.Success)
            {
                UpdateState((int)stage, LRK.Failed, 100);
                HandleWipeFailed();
                return;
            }

            if (isWiping)
            {
                isWiping = false;
                isFinished = true;
            }

            stage = RSI.I;
            isLocalFileError = false;
            this.InvokeOnMainThread(new NSAction(ShowWipeFinished));
        }

        private void ShowReConnentMessage()
        {
            AB();
            NSAlert alert = eq.PB(ERK.DeviceDisconnected);
            alert.RunModal();
            stage = RSI.I;
        }

        private void ShowUnlockMessage()
        {
            AB();
            NSAlert alert = eq.PB(ERK.DeviceDisconnected);
            alert.RunModal();
            stage = RSI.I;
        }

        private void ShowFindMyPhoneMessage()
        {
            NSAlert alert = eq.PB(ERK.FindMyPhoneOn);
            alert.RunModal();
        }

        private void ShowWipeView()
        {
            eq.HC();
        }

        private void ShowProgressView()
        {
            eq.JC();
            UpdateState((int)stage, LRK.Processing, 1);
        }

        private void ShowWipeDoneView()
        {
            eq.LD();
        }

        /// <summary>
        /// Rows 1, 2, 3, 6 and 4 are the stage rows passed to eq.GD. Row 6 is the Android final row
        /// and row 4 the iOS one, as in ShowWipeSucceeded.
        /// </summary>
        private void ShowAllStagesFailed()
        {
            UpdateState(1, LRK.Failed, 100);
            UpdateState(2, LRK.Failed, 100);
            UpdateState(3, LRK.Failed, 100);
            UpdateState(6, LRK.Failed, 100);
            UpdateState(4, LRK.Failed, 100);
        }

        private void ShowWipeSucceeded()
        {
            if (wipeDevice.Z.DR == UFE.Android)
            {
                UpdateState(6, LRK.Completed, 100);
                GUI.BB(KVI.I(9951), KVI.I(9992));
            }
            else
            {
                UpdateState(4, LRK.Completed, 100);
                GUI.BB(KVI.I(9951), KVI.I(10039));
            }
        }

        private void ShowWipeFailed()
        {
            if (wipeDevice.Z.DR == UFE.Android)
            {
                UpdateState(6, LRK.Failed, 100);
            }
            else
            {
                UpdateState(4, LRK.Failed, 100);
            }
        }

        /// <summary>
        /// While waiting, the disconnect handler is removed and disConnect is set, so the expected
        /// reboot disconnect neither cancels the run nor prompts through Z(). While
        /// wipeDevice.AB.BD holds and eq.IC() returns 0, the reboot task is rerun. After that the
        /// run is marked finished. If the device is already disconnected, nothing happens here and
        /// isFinished stays unchanged.
        /// </summary>
        private void WaitForDeviceReconnect()
        {
            if (device != null)
            {
                if (device.AC.BD)
                {
                    // unregiste for device event
                    ((VYD)device.AC).PD -= new EventHandler(OnDeviceDisconnected);

                    disConnect = true;

                    int answer = -1;
                    answer = eq.IC();

                    while (wipeDevice.AB.BD && answer == 0)
                    {
                        wipeDevice.BB.I(wipeLevel, RebootCategory, null, null, VVI.I);

                        answer = eq.IC();
                    }

                    disConnect = false;

                    // regist for device event
                    ((VYD)device.AC).PD += new EventHandler(OnDeviceDisconnected);

                    HandleWipeFinished();
                }
            }
        }

        private void ShowWipeFinished()
        {
            if (wipeDevice.Z.DR == UFE.Android)
            {
                UpdateState(6, LRK.Completed, 100);
                GUI.BB(KVI.I(9951), KVI.I(9992));
            }
            else
            {
                UpdateState(4, LRK.Completed, 100);
                GUI.BB(KVI.I(9951), KVI.I(10039));
            }
        }
        #endregion

        #region Private members
        private const WipeLevel DefaultWipeLevel = (WipeLevel)1;

        private const WipeStep InitialStep = (WipeStep)0;
        private const WipeStep FirstStep = (WipeStep)3;
        private const WipeStep SecondStep = (WipeStep)4;
        private const WipeStep ThirdStep = (WipeStep)5;
        private const WipeStep EndStep = (WipeStep)17;

        /// <summary>
        /// Category values are distinct single bits, 1 through 128.
        /// </summary>
        private const WipeCategory UnlockCategory = (WipeCategory)1;
        private const WipeCategory StartCategory = (WipeCategory)2;
        private const WipeCategory SecondCategory = (WipeCategory)4;
        private const WipeCategory ThirdCategory = (WipeCategory)8;
        private const WipeCategory FinishCategory = (WipeCategory)16;
        private const WipeCategory FinalActionCategory = (WipeCategory)32;
        private const WipeCategory PrepareCategory = (WipeCategory)64;
        private const WipeCategory RebootCategory = (WipeCategory)128;

        private WipeLevel wipeLevel;
        private LMH device;
        private JNC wipeDevice;
        private bool isFinished;
        private bool isEsc;
        private bool isLocalFileError;
        private bool isWiping;
        private bool disConnect;
        private WipeStep step;
        private MMK AsyncTaskA;

        private RSI stage;

        public UQK eq;
        public int er;

        #endregion
    }
}
