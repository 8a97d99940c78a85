using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MonoMac.Foundation;
using MonoMac.AppKit;

namespace A
{
	/// <summary>
	/// Runs one transfer between two connected devices. Lifecycle: construct, call pb, which builds
	/// the tasks, shows the window and blocks in a modal loop while Run works on a pool thread.
	/// Cancel, close and finish all end in Release.
	/// </summary>
	public class JTI
		: NSObject, KTI
	{
        private LMH targetDevice;
        private LMH sourceDevice;
        private bool clearTarget;
        private WQI content;
        private int limit;
        private int startTick;
        private string caption;
        private MMK currentOperation;
        private LTI state;
        private bool finished;
        private bool running;
        private bool itemSucceeded;
        private bool userCancelled;
        private long freeSpace;
        private bool diskFullReported;
        private bool interceptRestart;
        private IList<WTI> tasks;
        private int totalUnits;
        private string statusText;
        private UQK controller;
        private int totalCount;
        private int doneCount;
        private int result;
        private static int nextId;
        private bool paused;
        private bool restartPending;
        private string sourcePath;

        private WTI checkedTask;
        public JRK gk;
        private static Dictionary<string, int> errorCodeIndex;
        /// <summary>
        /// Restart requests are held back from construction on, because interceptRestart starts
        /// true and is cleared only after the transfer loop. Device events are subscribed only when
        /// both devices are non-null, while Release unsubscribes each one on its own null check.
        /// </summary>
        public JTI(LMH target, LMH source, WQI selection, int itemLimit, UQK windowController)
		{
            interceptRestart = true;
            // Placeholder total until BuildTasks replaces it with the real count in its finally
            // block.
            totalUnits = 100;
            using (NSAutoreleasePool pool = new NSAutoreleasePool())
            {
                targetDevice = target;
                sourceDevice = source;
                clearTarget = selection.GB;
                content = selection;
                tasks = new List<WTI>();
                limit = itemLimit;
                controller = windowController;
                if (target != null)
                {
                    if (source != null)
                    {
                        GUI.Z(KVI.I(15366), OVI.I(source.NC.Manufacturer.ToLower(), KVI.I(794), source.NC.Model.ToLower()));
                        GUI.Z(KVI.I(15389), OVI.I(target.NC.Manufacturer.ToLower(), KVI.I(794), target.NC.Model.ToLower()));
                        string[] parts = OXI.I(7);
                        parts[0] = source.NC.Manufacturer.ToLower();
                        parts[1] = KVI.I(794);
                        parts[2] = source.NC.Model.ToLower();
                        parts[3] = KVI.I(15459);
                        parts[4] = target.NC.Manufacturer;
                        parts[5] = KVI.I(794);
                        parts[6] = target.NC.Model.ToLower();
                        GUI.Z(KVI.I(15422), QZI.I(parts));
                        ((VYD)target.AC).QD += new EZD(OnTargetRestarting);
                        ((VYD)target.AC).PD += new EventHandler(OnTargetError);
                        ((VYD)source.AC).PD += new EventHandler(OnSourceError);
                    }
                }
                LogElapsedSinceLastRun();
            }
		}
        #region Log
        /// <summary>
        /// Logs the whole days since the stored last run, only when that is not negative, then
        /// stores now. The next run therefore measures from this one.
        /// </summary>
        private void LogElapsedSinceLastRun()
        {
            DateTime lastRun = VUI.I.Z.I;
            TimeSpan timeSpan = RWI.I(DateTime.Now, lastRun);
            if (timeSpan.Days >= 0)
            {
                GUI.Z(KVI.I(12461), timeSpan.Days.ToString());
            }
            VUI.I.Z.I = DateTime.Now;
        }
        /// <summary>
        /// Called from cancel (I), from window close and from OnWindowClosed. The removals work
        /// with new delegate instances because delegates compare equal by target and method.
        /// </summary>
        private void Release()
        {
            using (NSAutoreleasePool pool = new NSAutoreleasePool())
            {
                if (targetDevice != null)
                {
                    ((VYD)targetDevice.AC).QD -= new EZD(OnTargetRestarting);
                    ((VYD)targetDevice.AC).PD -= new EventHandler(OnTargetError);
                }
                if (sourceDevice != null)
                {
                    ((VYD)sourceDevice.AC).PD -= new EventHandler(OnSourceError);
                }
                int tickCount = Environment.TickCount;
                // Environment.TickCount is in milliseconds and integer division truncates. For
                // example, 150000 ms gives 2 minutes. The int subtraction still gives the right
                // difference across a TickCount wrap.
                int minutes = (tickCount - startTick) / 1000 / 60;
                GUI.Z(KVI.I(12478), WUI.GetRangeText((long)minutes, 10L));
            }
            if (restartPending)
            {
                WHH.I(targetDevice.AC, (BKK)null, VVI.I);
            }
        }
        private void OnSourceError(object sender, EventArgs e)
        {
            using (NSAutoreleasePool pool = new NSAutoreleasePool())
            {
                if (sourceDevice != null)
                {
                    GUI.Z(KVI.I(12497), OVI.I(sourceDevice.NC.Manufacturer, KVI.I(794), sourceDevice.NC.Model));
                }
            }
        }
        private void OnTargetError(object sender, EventArgs e)
        {
            using (NSAutoreleasePool pool = new NSAutoreleasePool())
            {
                if (targetDevice != null)
                {
                    GUI.Z(KVI.I(12497), OVI.I(targetDevice.NC.Manufacturer, KVI.I(794), targetDevice.NC.Model));
                }
            }
        }
        #endregion Log
        /// <summary>
        /// While interceptRestart is set, a restart request of kind 1 on the target is cancelled
        /// and remembered in restartPending. Transfer performs it once the data is copied, so the
        /// target is not restarted part way through.
        /// </summary>
        private void OnTargetRestarting(object sender, FZD e)
        {
            if (interceptRestart)
            {
                if (e.I == (GZD)1)
                {
                    restartPending = true;
                    ((CancelEventArgs)e).Cancel = true;
                }
            }
        }
        /// <summary>
        /// Int32.MaxValue means no limit. Any other value puts the run in limited mode, which
        /// builds only the first task and skips the space check.
        /// </summary>
        private bool IsLimited()
        {
            return (limit != Int32.MaxValue);
        }
        /// <summary>
        /// Moves only a created or running state to cancelled. A completed or stopped state is
        /// kept, but Release still runs.
        /// </summary>
        public void I()
        {
            switch (state)
            {
                case LTI.I:
                case LTI.Z:
                    state = LTI.CB;
                    break;
            }
            Release();
        }
        /// <summary>
        /// WillClose handler while the window is up, and also the user cancel. The operation is
        /// read into a local because the worker thread resets currentOperation between steps.
        /// </summary>
        public void LB()
        {
            LTI current = state;
            if (current == LTI.I || current == LTI.Z)
            {
                state = LTI.CB;
            }
            GUI.BB(KVI.I(12528), KVI.I(12551));
            MMK operation = currentOperation;
            if (operation != null)
            {
                operation.AB();
                operation.FE();
            }
            foreach (WTI item in tasks)
            {
                item.FB();
            }
            userCancelled = true;
            // pb returns result, and OnFinished sets it to 1 only when userCancelled is false, so
            // a cancelled run reports 0.
            result = 0;
        }
        // phone transfer migration entry-pooint
        public int pb()
        {
            // Returns the value of result after the modal loop ends: 1 for a finished run, 0 for a
            // cancelled or refused one.
            JUI.I(false);

            startTick = Environment.TickCount;
            BuildTasks();
            SetupView();

            // BuildTasks cancels the run when it produced nothing, so the worker is queued only
            // while the state is still the initial one.
            if (state == LTI.I)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.Run), VVI.I);
            }
            // Subscribe before the sheet opens so that a close during the transfer cancels it.
            // Remove it after the modal loop so this instance is not kept by the window.
            controller.TransferWindow.WillClose += new EventHandler(this.LB);

            NSApplication applicationMain = NSApplication.SharedApplication;
            // RunModalForWindow blocks this thread until the sheet ends. The end handler calls
            // StopModal, and EndSheet is called from the window close handler LB.
            applicationMain.BeginSheet(controller.TransferWindow, controller.ConnectWindow, () => NSApplication.SharedApplication.StopModal());
            NSApplication.SharedApplication.RunModalForWindow(controller.ConnectWindow);
            Console.WriteLine(KVI.I(12582));

            controller.TransferWindow.WillClose -= new EventHandler(this.LB);

            return result;
        }
        /// <summary>
        /// Creates one task per selected data kind. Each task gets nextId as its first id and
        /// advances nextId by its count plus one, so id ranges never overlap. For example, if
        /// nextId is 5 and a task adds 3, the next task starts at 9.
        /// </summary>
        private void BuildTasks()
        {
            totalCount = 0;
            doneCount = 0;
            nextId++;
            try
            {
                // PTI.Z is a static event, so it holds this instance until Transfer removes the
                // handler on either of its exit paths.
                PTI.StateChanged += new NTI(this.OnItemStatusChanged);
                WQI selection = content;

                WTI wTI;
                if (selection.I)
                {
                    wTI = new ETI(nextId, sourceDevice, targetDevice, this, limit, this.IsLimited());
                    totalCount += wTI.Total;
                    nextId = nextId + wTI.Total + 1;
                    wTI.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                    tasks.Add(wTI);
                }
                // In limited mode only the first task is kept. The finally block still copies
                // totalCount into totalUnits.
                if (IsLimited())
                {
                    Console.WriteLine(KVI.I(12625));
                    return;
                }
                // movedTask and noteTask start as PZI.I, and movedTask is compared with null
                // further down.
                WTI movedTask = PZI.I;
                WTI noteTask = PZI.I;
                if (selection.AB)
                {
                    WTI wTI3 = new DUI(nextId, sourceDevice, targetDevice, this);
                    wTI3.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                    this.tasks.Add(wTI3);
                    this.totalCount += wTI3.Total;
                    nextId = nextId + wTI3.Total + 1;
                    movedTask = wTI3;
                    this.checkedTask = wTI3;
                }
                if (selection.Z)
                {
                    WTI wTI4 = new CTI(nextId, sourceDevice, targetDevice, this);
                    this.totalCount += wTI4.Total;
                    nextId = nextId + wTI4.Total + 1;
                    wTI4.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                    this.tasks.Add(wTI4);
                }
                if (selection.BB)
                {
                    WTI wTI5 = new DTI(nextId, sourceDevice, targetDevice, this);
                    this.totalCount += wTI5.Total;
                    nextId = nextId + wTI5.Total + 1;
                    wTI5.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                    this.tasks.Add(wTI5);
                }
                if (selection.CB)
                {
                    WTI wTI6 = new ATI(nextId, sourceDevice, targetDevice, this);
                    this.totalCount += wTI6.Total;
                    nextId = nextId + wTI6.Total + 1;
                    wTI6.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                    this.tasks.Add(wTI6);
                }
                // For a target of kind 1 with both DB and FB selected, the tasks run in the order
                // BTI, EUI, BUI. Otherwise BUI runs first. The inner DB and FB checks are always
                // true here.
                if (selection.DB && selection.FB && targetDevice.NC != null && targetDevice.NC.DR == (UFE)1)
                {
                    if (selection.EB)
                    {
                        WTI wTI7 = new BTI(nextId, sourceDevice, targetDevice, this);
                        this.totalCount += wTI7.Total;
                        nextId = nextId + wTI7.Total + 1;
                        wTI7.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI7);
                    }
                    if (selection.FB)
                    {
                        WTI wTI8 = new EUI(nextId, sourceDevice, targetDevice, this);
                        this.totalCount += wTI8.Total;
                        nextId = nextId + wTI8.Total + 1;
                        wTI8.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI8);
                    }
                    if (selection.DB)
                    {
                        WTI wTI9 = new BUI(nextId, sourceDevice, targetDevice, this);
                        noteTask = wTI9;
                        this.totalCount += wTI9.Total;
                        nextId = nextId + wTI9.Total + 1;
                        wTI9.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI9);
                    }
                }
                else
                {
                    if (selection.DB)
                    {
                        WTI wTI10 = new BUI(nextId, sourceDevice, targetDevice, this);
                        noteTask = wTI10;
                        this.totalCount += wTI10.Total;
                        nextId = nextId + wTI10.Total + 1;
                        wTI10.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI10);
                    }
                    if (selection.EB)
                    {
                        WTI wTI11 = new BTI(nextId, sourceDevice, targetDevice, this);
                        this.totalCount += wTI11.Total;
                        nextId = nextId + wTI11.Total + 1;
                        wTI11.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI11);
                    }
                    if (selection.FB)
                    {
                        WTI wTI12 = new EUI(nextId, sourceDevice, targetDevice, this);
                        this.totalCount += wTI12.Total;
                        nextId = nextId + wTI12.Total + 1;
                        wTI12.ProgressChanged += new ProgressChangedEventHandler(OnTaskProgress);
                        this.tasks.Add(wTI12);
                    }
                }
                // For a target of kind 2 the DUI task is moved to the end of the list so that it
                // runs last.
                if (movedTask != null && targetDevice.NC.DR == (UFE)2)
                {
                    this.tasks.Remove(movedTask);
                    this.tasks.Add(movedTask);
                }
                if (this.totalCount > 0)
                {
                    this.totalUnits = this.totalCount;
                    return;
                }
                // Nothing to transfer: cancel and release now, so pb does not queue the worker.
                this.I();
            }
            finally
            {
                this.totalUnits = this.totalCount;
            }
        }

        /// <summary>
        /// Registers every task and its items with the window in task order, and starts each task
        /// in UI state 0.
        /// </summary>
        private void SetupView()
        {
            controller.JD(gk);
            foreach (WTI current2 in this.tasks)
            {
                controller.Z(current2.JB, current2.Exception, current2.Total);
                foreach (PTI current in current2.RunList)
                {
                    controller.AB(current.SerialNumber, current.Name, current2.JB);
                }
                controller.TC(current2.JB, (DRK)0);
            }
            controller.ED();
            controller.AD((CRK)0);
        }
        /// <summary>
        /// Counts media on the source for the log. The switch matches exact MediaType values, so a
        /// value that combines several flags falls to default and is not counted.
        /// </summary>
        private void LogMediaSummary()
        {
            string pstHeader = KVI.I(12654);
            int numPhoto = 0;
            int numSP = 0;
            int numTP = 0;
            int numMusic = 0;
            int numMovie = 0;
            int numTV = 0;
            int numRing = 0;
            int numAudio = 0;
            int numOthers = 0;

            if (sourceDevice.NB != null)
            {
                if (sourceDevice.NB.TM > 0)
                {
                    foreach (OOH item in sourceDevice.NB.ET)
                    {
                        foreach (ROH current in item.IT)
                        {
                            SOH vN = ((QOH)current).VN;
                            switch (vN)
                            {
                                case (SOH)0:
                                    numPhoto++;
                                    break;
                                case (SOH)1:
                                    numSP++;
                                    break;
                                case (SOH)2:
                                    numTP++;
                                    break;
                                default:
                                    break;
                            }
                            foreach (TOH current2 in current.GT)
                            {
                                switch (((WIH)current2).AD)
                                {
                                    case (ZALRELIN.Device.MediaType)16:
                                        numMusic++;
                                        break;
                                    case (ZALRELIN.Device.MediaType)4:
                                        numMovie++;
                                        break;
                                    case (ZALRELIN.Device.MediaType)2:
                                        numTV++;
                                        break;
                                    case (ZALRELIN.Device.MediaType)256:
                                        numRing++;
                                        break;
                                    case (ZALRELIN.Device.MediaType)1:
                                        numAudio++;
                                        break;
                                    case (ZALRELIN.Device.MediaType)0:
                                        numOthers++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            // For a source of kind 2, the count shown is numTP when it is non-zero and numSP
            // otherwise.
            if (sourceDevice.NC.DR == (UFE)2)
            {
                int numAndroid = 0;
                if (numTP != 0)
                {
                    numAndroid = numTP;
                }
                else
                {
                    numAndroid = numSP;
                }
                GUI.Z(pstHeader, string.Format(KVI.I(12669), numAndroid, numPhoto));
            }
            else
            {
                GUI.Z(pstHeader, string.Format(KVI.I(12706), numSP, numPhoto));
            }
            string pstMediaHeader = KVI.I(12733);
            GUI.Z(pstMediaHeader, string.Format(KVI.I(12760),
                numMusic, numMovie, numTV, numRing, numAudio, numOthers));
        }
        /// <summary>
        /// Picks the log strings by task kind. When more than one check matches, the last one wins.
        /// Nothing is logged unless both strings were set.
        /// </summary>
        private void LogTaskResult(WTI task, bool succeeded)
        {
            string text = string.Empty;
            string text2 = string.Empty;

            if (GZI.I(task) != null)
            {
                text = KVI.I(12869);
                text2 = !succeeded ? KVI.I(12949) : KVI.I(12908);
            }

            if (EZI.I(task) != null)
            {
                text = KVI.I(12988);
                text2 = !succeeded ? KVI.I(13048) : KVI.I(13017);
            }

            if (HZI.I(task) != null)
            {
                text = KVI.I(13077);
                text2 = !succeeded ? KVI.I(13145) : KVI.I(13110);
            }

            if (IZI.I(task) != null)
            {
                text = KVI.I(13178);
                text2 = !succeeded ? KVI.I(13246) : KVI.I(13211);
            }

            if (JZI.I(task) != null)
            {
                text = KVI.I(13279);
                text2 = !succeeded ? KVI.I(13347) : KVI.I(13312);
            }

            if (KZI.I(task) != null)
            {
                text = KVI.I(13380);
                text2 = !succeeded ? KVI.I(13456) : KVI.I(13417);
            }

            if (LZI.I(task) != null)
            {
                text = KVI.I(13493);
                text2 = (!succeeded ? KVI.I(13557) : KVI.I(13524));
            }
            if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text2))
            {
                GUI.BB(text, text2);
            }
        }
        // inner thread, conduct transfering main loop
        private void Run(object workState)
        {
            using (NSAutoreleasePool pool = new NSAutoreleasePool())
            {
                running = true;
                if (state == LTI.I)
                {
                    state = LTI.Z;
                }
                // A refused space check puts the state back to the initial value and skips
                // Transfer. Prepare has already closed the window in that case.
                if (Prepare() != 0)
                {
                    state = LTI.I;
                    return;
                }
                Transfer();
            }
        }
        /// <summary>
        /// Only runs when the target yields a ZJK. The operation is waited on synchronously, then
        /// currentOperation is reset so a cancel does not act on a finished operation.
        /// </summary>
        private void PrepareTarget()
        {
            ZJK target = IYI.I(targetDevice.NC);
            if (target != null)
            {
                target.TD((object)sourceDevice.NC);
                TJK service = FZI.I(targetDevice.NC);
                currentOperation = service.LB((BKK)null, VVI.I);

                if (currentOperation != null)
                {
                    currentOperation.FE();
                }
                currentOperation = UVI.I;
            }
        }
        /// <summary>
        /// Used when the run was cancelled before any task started. Items that did not reach QTI.FB
        /// are set to QTI.DB.
        /// </summary>
        private void MarkCancelled()
        {
            foreach (WTI current in this.tasks)
            {
                if (!this.EB)
                {
                    if (!this.KB)
                    {
                        continue;
                    }
                }
                current.State = XTI.I;
                Console.WriteLine(String.Format(KVI.I(13588), EB, KB, userCancelled));
                FUI.I(string.Format(KVI.I(13705), EB, KB));
                foreach (PTI current2 in current.RunList)
                {
                    if (current2.State != QTI.FB)
                    {
                        current2.State = QTI.DB;
                    }
                }
            }
        }
        /// <summary>
        /// Runs the tasks in list order on the worker thread. Every device helper started at the
        /// top is paired with a Z call in the finally block.
        /// </summary>
        private void Transfer()
        {
            // Cancelled before starting: mark all items, unsubscribe and still raise the finish
            // notification so the modal loop can end.
            if (EB)
            {
                MarkCancelled();
                state = LTI.CB;
                PTI.StateChanged -= new NTI(this.OnItemStatusChanged);
                foreach (WTI current3 in tasks)
                {
                    current3.State = XTI.EB;
                }

                NotifyFinished(true);
                return;
            }
            if (targetDevice.NC.DR == (UFE)1)
            {
                MMH helper = DZI.I(targetDevice);
                if (helper != null)
                {
                    helper.I();
                }
            }
            if (sourceDevice.NC.DR == (UFE)1)
            {
                MMH helper2 = DZI.I(sourceDevice);
                if (helper2 != null)
                {
                    helper2.I();
                }
            }
            try
            {
                PrepareTarget();
                foreach (WTI current in this.tasks)
                {
                    WTI task = current;
                    // A lost connection moves the state to stopped (KB). Each task after that is
                    // then marked XTI.EB instead of being run.
                    if (!this.EB && !this.KB)
                    {
                        bool connected = this.IsConnected(sourceDevice) && this.IsConnected(targetDevice);
                        if (!connected)
                        {
                            if (!EB)
                            {
                                state = LTI.BB;
                            }
                        }
                    }
                    // InvokeOnMainThread waits, so the row shows the running state before the task
                    // starts.
                    this.UpdateTaskState(task.JB, (DRK)1);
                    if (!this.EB)
                    {
                        if (!this.KB)
                        {
                            this.itemSucceeded = true;
                            try
                            {
                                OUK.I(string.Format(KVI.I(13780), task.Text), (NUK)1);
								Stopwatch stopwatch = Stopwatch.StartNew();
                                // itemSucceeded can also be cleared on the main thread by
                                // OnItemStatusChanged when an item fails.
                                itemSucceeded = task.AB();
                                stopwatch.Stop();
                                // The second size argument is the task's BB divided through JUI.BB
                                // with a divisor of 1024.
                                OUK.I(string.Format(KVI.I(13817), task.Text, stopwatch.Elapsed.ToString(KVI.I(13908)), task.Total, JUI.BB(task.BB, 1024L)), (NUK)1);

                                if (itemSucceeded)
                                {
                                    task.State = XTI.DB;
                                }
                                else
                                {
                                    task.State = XTI.EB;
                                }
                                LogTaskResult(task, itemSucceeded);

                                // The media summary is logged only after the EZI task, and only
                                // for source kinds 1 and 2.
                                if (EZI.I(task) != null && (sourceDevice.NC.DR == (UFE)1 || sourceDevice.NC.DR == (UFE)2))
                                {
                                    LogMediaSummary();
                                }
                            }
                            catch (Exception exception)
                            {
                                task.State = XTI.EB;
                                GUI.AB(KVI.I(13929), QVI.I(task.Text, exception.Message));
                                if (sourceDevice != null && targetDevice.NC != null && sourceDevice.NC != null && targetDevice.NC != null)
                                {
                                    string str = string.Format(KVI.I(13964), WQK.Z(), WQK.AB(), WQK.I());
                                    GUI.Z(KVI.I(13999), string.Format(KVI.I(14020),
		                                sourceDevice.NC.DisplayName,
		                                targetDevice.NC.DisplayName,
		                                str));
                                }
                            }

                        }
                    }
                    if (this.EB || this.KB)
                    {
                        if (this.KB)
                        {
                            task.State = XTI.EB;
                        }
                        else
                        {
                            if (this.EB && task.State != XTI.DB)
                            {
                                task.State = XTI.EB;
                            }
                            else
                            {
                                task.State = XTI.I;
                            }
                        }
                        Console.WriteLine(String.Format(KVI.I(13588), EB, KB, userCancelled));
                        FUI.I(string.Format(KVI.I(13705), EB, KB));
                        foreach (PTI current2 in task.RunList)
                        {
                            if (current2.State != QTI.FB)
                            {
                                if (current2.State != QTI.DB)
                                {
                                    current2.State = QTI.DB;
                                    if (string.IsNullOrEmpty(current2.ErrorMessage))
                                    {
                                        current2.ErrorMessage = KVI.I(14047);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        task.State = XTI.DB;
                    }

                    // When the user did not cancel, every item that did not reach QTI.FB ends as
                    // QTI.DB, so no item is left in a pending state.
                    if (!userCancelled)
                    {
                        foreach (PTI current2 in task.RunList)
                        {
                            if (current2.State != QTI.FB)
                            {
                                if (current2.State != QTI.DB)
                                {
                                    current2.State = QTI.DB;
                                }
                            }
                        }
                    }
                    // A task marked XTI.EB keeps the running row state.
                    if (task.State != XTI.EB)
                    {
                        this.UpdateTaskState(task.JB, (DRK)2);
                    }
                }
                FUI.I(KVI.I(14084));
                // Each task's EB runs in its own try block, so one failing task does not skip the
                // rest.
                foreach (WTI current4 in this.tasks)
                {
                    try
                    {
                        current4.EB();
                    }
                    catch (Exception)
                    {
                    }
                }
                FUI.I(KVI.I(14123));
            }
            catch (Exception)
            {
                // An unexpected failure while running is recorded as stopped. Cancelled and other
                // states are left as they are.
                if (state == LTI.Z)
                {
                    state = LTI.BB;
                }
            }
            finally
            {
                DGE installer = LXI.I(targetDevice.AC.ZD);
                if (installer != null)
                {
                    // Driver install state 2 is put back to 1 on every exit path.
                    if (installer.YU == (ZALRELIN.Device.DeviceDriverInstallState)2)
                    {
                        installer.YU = (ZALRELIN.Device.DeviceDriverInstallState)1;
                    }
                }
                if (sourceDevice.AC.ZD != null && sourceDevice.AC.ZD.DR == (UFE)1)
                {
                    MMH helper3 = DZI.I(sourceDevice);
                    if (helper3 != null)
                    {
                        helper3.Z();
                    }
                }
                if (targetDevice.AC.ZD != null && targetDevice.AC.ZD.DR == (UFE)1)
                {
                    MMH helper4 = DZI.I(targetDevice);
                    if (helper4 != null)
                    {
                        helper4.Z();
                    }
                }
            }
            // Only a run that was not cancelled goes on to the held-back restart. interceptRestart
            // is cleared first so this restart is not cancelled again.
            if (!this.EB)
            {
                this.interceptRestart = false;
                if (this.restartPending)
                {
                    this.interceptRestart = false;
                    ((SYD)this.targetDevice.AC).HC((TYD)63);
                    try
                    {
                        BeginInvokeOnMainThread(new NSAction(ShowReconnectHint));
                        // The restore step runs only if the restart operation reports success. The
                        // hint is hidden in finally whatever happens.
                        currentOperation = targetDevice.AC.ZB((GZD)1, (BKK)null, VVI.I);
                        if (currentOperation.FE())
                        {
                            MMK restore = targetDevice.AC.VB((BZD)1, (NZD)0, (BKK)null, VVI.I);
                            currentOperation = restore;
                            if (restore != null)
                            {
                                restore.FE();
                                currentOperation = UVI.I;
                            }
                        }
                    }
                    finally
                    {
                        ((SYD)this.targetDevice.AC).IC(false);
                        this.BeginInvokeOnMainThread(new NSAction(HideReconnectHint));
                    }
                }
            }
            using (new NSAutoreleasePool())
            {
                GUI.BB(KVI.I(14160), KVI.I(14185));
                GUI.BB(KVI.I(12528), KVI.I(14228));
            }
            // A run that is still running at this point completes (DB becomes true). A stopped or
            // cancelled state is kept.
            if (this.state == LTI.Z)
            {
                this.state = LTI.AB;
            }
            this.finished = true;
            this.running = false;
            // Must match the subscription in BuildTasks, or the static event keeps this instance
            // alive.
            PTI.StateChanged -= new NTI(this.OnItemStatusChanged);
            this.NotifyFinished(true);
        }
        private void NotifyFinished(object finishState)
        {
            BeginInvokeOnMainThread(new NSAction(OnFinished));
        }
        /// <summary>
        /// Reacts only to the transfer window closing: a run that has not finished is cancelled
        /// (LB). EndSheet fires the sheet handler, which stops the modal loop in pb.
        /// </summary>
        public void LB(object sender, EventArgs e)
        {
            NSNotification notification = JXI.I(sender);
            NSWindow window = KXI.I(notification.Object);
            if ((object)window == (object)controller.TransferWindow)
            {
                Console.WriteLine(KVI.I(14253));
                if (!this.finished)
                {
                    this.LB();
                }
                NSApplication.SharedApplication.EndSheet(controller.TransferWindow);
                Release();
            }
        }
        /// <summary>
        /// Returns false for null. If the device is not connected and the run is not cancelled, it
        /// runs one operation and waits for it, then reads the flag again.
        /// </summary>
        private bool IsConnected(LMH device)
        {
            if (device != null)
            {
                if (!EB)
                {
                    if (!device.AC.BD)
                    {
                        MMK operation = WHH.I(device.AC, (BKK)null, VVI.I);
                        if (operation != null)
                        {
                            currentOperation = operation;
                            operation.FE();
                            currentOperation = UVI.I;
                        }
                    }
                }
                return device.AC.BD;
            }
            return false;
        }
        /// <summary>
        /// Asks for a sync when the state is not 2, and asks once more if the state comes back as
        /// 4. If the state is still not 2, freeSpace is set to Int64.MaxValue so space checks pass.
        /// </summary>
        private void RefreshFreeSpace()
        {
            if (((QJK)targetDevice.YB).SyncState != (RJK)2)
            {
                currentOperation = ((QJK)this.targetDevice.YB).KB((BKK)null, VVI.I);
                currentOperation.FE();
                currentOperation = UVI.I;

                if (((QJK)targetDevice.YB).SyncState == (RJK)4)
                {
                    FUI.I(KVI.I(14306));
                    currentOperation = ((QJK)targetDevice.YB).KB((BKK)null, VVI.I);
                    currentOperation.FE();
                    currentOperation = UVI.I;
                }
            }
            if (((QJK)targetDevice.YB).SyncState == (RJK)2)
            {
                freeSpace = targetDevice.YB.XO.Z;
            }
            else
            {
                FUI.I(KVI.I(14427));
                freeSpace = Int64.MaxValue;
            }
        }
        /// <summary>
        /// Reserves size bytes from freeSpace. Equal is refused: with 100 bytes free, a request for
        /// 100 fails. The disk-full report is raised at most once per run.
        /// </summary>
        public bool Z(long size)
        {
            bool flag = freeSpace > size;
            if (flag)
            {
                freeSpace -= size;
            }
            else
            {
                ReportDiskFull();
            }
            return flag;
        }
        /// <summary>
        /// InvokeOnMainThread waits, so the caller does not continue until OnDiskFull has run.
        /// </summary>
        private void ReportDiskFull()
        {
            if (!diskFullReported)
            {
                diskFullReported = true;
                InvokeOnMainThread(new NSAction(OnDiskFull));
            }
        }
        private void ShowDiskFullAlert()
        {
        }
        /// <summary>
        /// Called from task threads. Progress is pushed to the main thread as the fraction
        /// doneCount / totalCount.
        /// </summary>
        public void AB(int index, int count)
        {
            doneCount += count;
            BeginInvokeOnMainThread(new NSAction(UpdateProgress));
        }
        private void OnWindowClosed(object sender, EventArgs e)
        {
            if (!DB)
            {
                Release();
                return;
            }
            Release();
        }
        /// <summary>
        /// Item status events come from worker threads, so all window updates are posted to the
        /// main thread.
        /// </summary>
        private void OnItemStatusChanged(object sender, OTI e)
        {
            BeginInvokeOnMainThread(() =>
            {
                switch (e.State)
                {
                    case QTI.I:
                    case QTI.Z:
                        controller.ZC(e.Progress, (BRK)0);
                        break;
                    case QTI.AB:
                        controller.ZC(e.Progress, (BRK)1);
                        break;
                    case QTI.BB:
                    case QTI.CB:
                        controller.ZC(e.Progress, (BRK)1);
                        break;
                    case QTI.FB:
                        controller.ZC(e.Progress, (BRK)3);
                        // ProgressFinished makes controller.I run only once per item, even if the
                        // finished status is raised again.
                        PTI item = WYI.I(sender);
                        if (!item.ProgressFinished)
                        {
                            item.ProgressFinished = true;
                            controller.I(item.ErrorMessage);
                        }
                        break;
                    case QTI.DB:
                    case QTI.EB:
                        itemSucceeded = false;
                        controller.ZC(e.Progress, (BRK)2);
                        PTI failedItem = WYI.I(sender);
                        if (failedItem.ErrorMessage != null)
                        {
                            if (NVI.I(failedItem.ErrorMessage, string.Empty))
                            {
                                UpdateErrorInfo(failedItem.SerialNumber, failedItem.ErrorMessage);
                            }
                        }
                        break;
                }
            });
        }
        /// <summary>
        /// Maps known error strings to window error codes, and falls back to showing the raw text.
        /// A null info also takes the fallback.
        /// </summary>
        private void UpdateErrorInfo(int id, string info)
        {
            FUI.I(string.Format(KVI.I(14538), id, info));
            Console.WriteLine(KVI.I(14538), id, info);
            if (info != null)
            {
                // The static map is built lazily. It is only reached through OnItemStatusChanged
                // on the main thread. Add throws on a duplicate key, so the keys must stay
                // distinct.
                if (errorCodeIndex == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(17);
                    dictionary.Add(KVI.I(14623), 0);
                    dictionary.Add(KVI.I(14670), 1);
                    dictionary.Add(KVI.I(10234), 2);
                    dictionary.Add(KVI.I(10316), 3);
                    dictionary.Add(KVI.I(10412), 4);
                    dictionary.Add(KVI.I(10498), 5);
                    dictionary.Add(KVI.I(10602), 6);
                    dictionary.Add(KVI.I(10726), 7);
                    dictionary.Add(KVI.I(10814), 8);
                    dictionary.Add(KVI.I(10892), 9);
                    dictionary.Add(KVI.I(10998), 10);
                    dictionary.Add(KVI.I(11126), 11);
                    dictionary.Add(KVI.I(11250), 12);
                    dictionary.Add(KVI.I(11364), 13);
                    dictionary.Add(KVI.I(11472), 14);
                    dictionary.Add(KVI.I(11578), 15);
                    dictionary.Add(KVI.I(11702), 16);
                    errorCodeIndex = dictionary;
                }
                int num;
                if (errorCodeIndex.TryGetValue(info, out num))
                {
                    switch (num)
                    {
                        case 0:
                            controller.WC(id, (GRK)1000);
                            return;
                        case 1:
                            controller.WC(id, (GRK)3000);
                            return;
                        case 2:
                            controller.WC(id, (GRK)1001);
                            return;
                        case 3:
                            controller.WC(id, (GRK)1002);
                            return;
                        case 4:
                            controller.WC(id, (GRK)1003);
                            return;
                        case 5:
                            this.controller.WC(id, (GRK)1004);
                            return;
                        case 6:
                            this.controller.WC(id, (GRK)1005);
                            return;
                        case 7:
                            this.controller.WC(id, (GRK)1013);
                            return;
                        case 8:
                            this.controller.WC(id, (GRK)1006);
                            return;
                        case 9:
                            this.controller.WC(id, (GRK)1007);
                            return;
                        case 10:
                            this.controller.WC(id, (GRK)1008);
                            return;
                        case 11:
                            this.controller.WC(id, (GRK)1009);
                            return;
                        case 12:
                            this.controller.WC(id, (GRK)1010);
                            return;
                        case 13:
                            this.controller.WC(id, (GRK)1011);
                            return;
                        case 14:
                            this.controller.WC(id, (GRK)1012);
                            return;
                        case 15:
                            this.controller.WC(id, (GRK)2000);
                            return;
                        case 16:
                            this.controller.WC(id, (GRK)2001);
                            return;
                        default:
                            break;
                    }
                }
            }
            this.controller.XC(id, info);
        }
        /// <summary>
        /// Task states 4, 2 and 128 change the task row. Any other state reports item progress from
        /// e.UserState, scaled from percent, so 50 becomes 0.5.
        /// </summary>
        private void OnTaskProgress(object sender, ProgressChangedEventArgs e)
        {
            BeginInvokeOnMainThread(() =>
            {
                WTI task = XAJ.I(sender);
                if (task.Exception == (YQK)4 || task.Exception == (YQK)2 || task.Exception == (YQK)128)
                {
                    if (task.Exception == (YQK)4)
                    {
                        controller.I(task.JB);
                    }
                    else
                    {
                        // Only targets of kind 2 or 64 show a percentage on the task row. Other
                        // kinds use controller.I.
                        if (targetDevice.NC.DR == (UFE)2 || targetDevice.NC.DR == (UFE)64)
                        {
                            controller.SC(task.JB, e.ProgressPercentage);
                        }
                        else
                        {
                            controller.I(task.JB);
                        }
                        if (IWI.I(GB, KVI.I(16826)))
                        {
                            Console.WriteLine(KVI.I(2493));
                            controller.AD((CRK)3);
                            paused = true;
                        }
                    }
                }
                else
                {
                    // paused is set when the status text matches a fixed value, and cleared by the
                    // next item progress event, which restores UI state 0.
                    if (paused)
                    {
                        controller.AD((CRK)0);
                        paused = false;
                    }
                    PTI item = WYI.I(e.UserState);
                    if (item != null)
                    {
                        controller.YC(item.SerialNumber, e.ProgressPercentage / 100f);
                    }
                }
            });
        }
        private void UpdateTaskState(int id, DRK uiState)
        {
            InvokeOnMainThread(() => controller.TC(id, uiState));
        }
        /// <summary>
        /// Returns 0 to continue. In limited mode it returns 0 at once and skips task preparation,
        /// the source sync and the space check.
        /// </summary>
        private int Prepare()
        {
            int code = 0;
            if (this.IsLimited())
            {
                return code;
            }
            this.controller.VB(false);
            this.PrepareTasks();
            this.PrepareSource();
            this.controller.VB(true);
            // InvokeOnMainThread waits, so code already holds the check result when it is
            // returned. The alerts in the check need the main thread.
            InvokeOnMainThread(() =>
            {
                code = CheckSpaceBeforeTransfer();
                if (code != 0)
                {
                    result = 0;
                    controller.TransferWindow.Close();
                }
            });
            return code;
        }
        private void PrepareTasks()
        {
            foreach (WTI wTI in this.tasks)
            {
                wTI.Z();
            }
        }

        private void PrepareSource()
        {
            if (((QJK)this.sourceDevice.YB).SyncState != (RJK)2)
            {
                this.currentOperation = ((QJK)this.sourceDevice.YB).KB((BKK)null, VVI.I);
                this.currentOperation.FE();
                this.currentOperation = UVI.I;
            }
        }
        private int CheckSpaceBeforeTransfer()
        {
            if (!this.Z())
            {
                FUI.I(KVI.I(14743));
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Space already used by the tasks' data on the target. It is counted as free when the
        /// target is cleared first.
        /// </summary>
        private long ExistingSize()
        {
            long num = 0L;
            foreach (WTI wTI in this.tasks)
            {
                num += wTI.CB;
            }
            return num;
        }

        // check free space,  check connect or not
        public bool Z()
        {
            int num = 0;
            bool enough = false;
            bool retry = false;
            do
            {
                if (this.targetDevice == null || !this.targetDevice.AC.BD)
                {
                    Console.WriteLine(KVI.I(14836));
                    FUI.I(KVI.I(14836));
                    break;
                }
                this.RefreshFreeSpace();
                // Int64.MaxValue (the size was not read) stays unlimited rather than wrapping.
                if (this.clearTarget && this.freeSpace != Int64.MaxValue)
                {
                    this.freeSpace += this.ExistingSize();
                }
                long num2 = 0L;
                foreach (WTI wTI in this.tasks)
                {
                    long num3 = wTI.BB;
                    num2 += num3;
                }

                bool geq = false;
                if (this.content.AB && this.targetDevice.NC.DR == (UFE)1)
                {
                    if (this.checkedTask != null)
                    {
                        geq = (this.targetDevice.YB.VC.Z > this.checkedTask.BB);
                    }
                    else
                    {
                        geq = true;
                    }
                }
                else
                {
                    geq = true;
                }
                // Nothing to copy always passes. Otherwise the free space must be strictly greater
                // than the total needed.
                enough = num2 == 0L || this.freeSpace > num2;
                if (enough)
                {
                    this.freeSpace -= num2;
                    break;
                }

                // Sizes in the message are in megabytes (bytes / 0x100000). For example, 5242880
                // bytes shows as 5.
                string text = string.Format(KVI.I(14961), this.targetDevice.YB.XO.Z / 0x100000L, num2 / 0x100000L);
                if (this.sourceDevice != null && this.targetDevice.AC.GD == (YYD)6)
                {
                    GUI.BB(KVI.I(15012), KVI.I(15045));
                    GUI.Z(KVI.I(15012), text);
                }
                else
                {
                    GUI.BB(KVI.I(15086), text);
                }
                FUI.I(string.Format(KVI.I(15125), num2, this.freeSpace));
                // A target of kind 64 is refused after its alert, whatever the answer.
                if (this.targetDevice.NC.DR == (UFE)64)
                {
                    NSAlert nsalert = this.controller.QB((ERK)23, KVI.I(15257));
                    num = (int)nsalert.RunModal();
                    enough = false;
                    break;
                }
                NSAlert nsalert2 = this.controller.QB((ERK)7, KVI.I(15288));
                num = (int)nsalert2.RunModal();
                // For other targets, an alert response of 0 lets the transfer go ahead despite the
                // shortfall.
                if (num == 0)
                {
                    enough = true;
                }
            }
            while (retry);
            return enough;
        }
        private int pf()
        {
            int num = 0;
            this.RefreshFreeSpace();
            long num2 = 0L;
            foreach (WTI wTI in this.tasks)
            {
                num2 += wTI.BB;
            }
            if (num2 > this.freeSpace)
            {
                FUI.I(string.Format(KVI.I(15125), num2, this.freeSpace));
                NSAlert nsalert = this.controller.QB((ERK)7, KVI.I(15288));
                num = (int)nsalert.RunModal();
            }
            return num;
        }
        public LTI CB
        {
            get
            {
                return this.state;
            }
        }
        [Browsable(false)]
        public bool DB
        {
            get
            {
                return this.state == LTI.AB;
            }
        }
        [Browsable(false)]
        public bool KB
        {
            get
            {
                return this.state == LTI.BB;
            }
        }
        [Browsable(false)]
        public bool EB
        {
            get
            {
                return this.state == LTI.CB;
            }
        }
        public bool FB
        {
            get
            {
                return this.clearTarget;
            }
        }
        /// <summary>
        /// The folder where the jobs copy a source's file out before they pack it for the
        /// destination (AUI): one of this run's own in the temp folder, named on first use.
        /// </summary>
        public string BB
        {
            get
            {
                if (this.sourcePath == null)
                {
                    this.sourcePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                }
                return this.sourcePath;
            }
        }
        public string GB
        {
            get
            {
                return this.statusText;
            }
            // Null and empty values are ignored, so the last non-empty status text is kept.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    this.statusText = value;
                }
            }
        }
        public UQK HB
        {
            get
            {
                return this.controller;
            }
        }
        public bool IB
        {
            get
            {
                return this.sourceDevice.AC.BD && this.targetDevice.AC.BD;
            }
        }
        private void ShowReconnectHint()
        {
            Console.WriteLine(KVI.I(2493));
            controller.AD((CRK)3);
        }
        private void HideReconnectHint()
        {
            Console.WriteLine(KVI.I(15321));
            controller.AD((CRK)0);
        }
        /// <summary>
        /// Runs on the main thread once the worker is done. The progress bar is set to full in
        /// every case, and result becomes 1 only when not cancelled.
        /// </summary>
        private void OnFinished()
        {
            if (!userCancelled)
            {
                result = 1;
            }
            else
            {
                controller.AD((CRK)6);
            }
            controller.BD(1f);
            controller.AD((CRK)2);
        }
        private void OnDiskFull()
        {
            ShowDiskFullAlert();
        }
        /// <summary>
        /// The fraction of item units done. For example, 30 of 120 gives 0.25. With totalCount 0,
        /// float division gives NaN and throws no exception.
        /// </summary>
        private void UpdateProgress()
        {
            controller.BD((float)doneCount / (float)totalCount);
        }
	}
}
