using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using MonoMac.Foundation;
using MonoMac.AppKit;
using A;



namespace A
{
    /// <summary>
    /// Event data for an item state change. The two-argument constructor always sets Error to
    /// false.
    /// </summary>
    public class OTI : EventArgs
    {
        private int progress;

        private QTI state;

        private bool error;
        public OTI(int progress, QTI state)
        {
            this.progress = progress;
            this.state = state;
            this.error = false;
        }

        public OTI(int progress, QTI state, bool err)
        {
            this.progress = progress;
            this.state = state;
            this.error = err;
        }

        public int Progress
        {
            get
            {
                return this.progress;
            }
        }

        public QTI State
        {
            get
            {
                return this.state;
            }
        }

        public bool Error
        {
            get
            {
                return this.error;
            }
        }
    }

    /// <summary>
    /// One item in a job's RunList. Progress and main-thread calls go through the owning WTI.
    /// </summary>
    public class PTI
		{
			private int serialNumber;

			private string prefix;

			private int progressWeight;

			private QTI state;

			private string fileName;

			private object handle;

			private string errorMessage;

			private bool registerError;

			protected WTI work;

			protected MMK task;
			public static event NTI StateChanged;

			public PTI(WTI picWork, int serialNumber, string prefix, int progressWeight, object handle)
			{
				this.work = picWork;
				this.serialNumber = serialNumber;
				// A null prefix is stored as empty, so Name and Prefix never return null.
				if (prefix == null)
				{
					this.prefix = string.Empty;
				}
				else
				{
					this.prefix = prefix;
				}
				this.progressWeight = progressWeight;
				this.state = QTI.Init;
				this.handle = handle;
				this.ProgressFinished = false;
			}

			public virtual void Clear()
			{
				MMK mMK = this.task;
				if (mMK != null)
				{
					mMK.Dispose();
				}
			}

			public void SetProgress(int value, bool add = true)
			{
				this.work.SetProgress(value, add);
			}

			protected void OnProgressChanged(object sender, ProgressChangedEventArgs e)
			{
				this.work.GB(this.work, e);
			}

			public void Invoke(NSAction action)
			{
				this.work.InvokeOnMainThread(action);
			}

			private void OnStateChanged()
			{
				// The event is static, so handlers receive state changes from every item. Copying
				// it first avoids a null race with unsubscribing.
				NTI handler = PTI.StateChanged;
				if (handler != null)
				{
					// The event's Progress field carries the item's SerialNumber, so handlers
					// identify the item by it.
					handler(this, new OTI(this.SerialNumber, this.state, this.RegisterError));
				}
			}

			private void SetErrorInfo()
			{
			}

			public void ReportPercent(int percent)
			{
				this.OnProgressChanged(this, new ProgressChangedEventArgs(percent, this));
			}

			private void NotifyProgress(object sender, EventArgs e)
			{
			}

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public QTI State
			{
				get
				{
					return this.state;
				}
				set
				{
					// StateChanged fires only on an actual change. FileName, by contrast, fires on
					// every assignment.
					if (this.state != value)
					{
						this.state = value;
						this.OnStateChanged();
					}
				}
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public string ErrorMessage
			{
				get
				{
					return this.errorMessage;
				}
				set
				{
					if (NVI.I(this.errorMessage, value))
					{
						this.errorMessage = value;
						this.SetErrorInfo();
					}
				}
			}

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public string FileName
			{
				get
				{
					return this.fileName;
				}
				set
				{
					this.fileName = value;
					this.OnStateChanged();
				}
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public object Handle
			{
				get
				{
					return this.handle;
				}
				set
				{
					this.handle = value;
				}
			}

			public string Name
			{
				get
				{
					return this.prefix;
				}
			}

			public int SerialNumber
			{
				get
				{
					return this.serialNumber;
				}
			}

			public string Prefix
			{
				get
				{
					return this.prefix;
				}
			}

			public int ProgressWeight
			{
				get
				{
					return this.progressWeight;
				}
			}

			public bool ProgressFinished
			{
				get;
				set;
			}

			public bool RegisterError
			{
				get
				{
					return this.registerError;
				}
				set
				{
					this.registerError = value;
				}
			}
	}

    /// <summary>
    /// A transfer job. Runs RunList items, sums progress into maxProgress and reflects its state in
    /// the main window.
    /// </summary>
    public abstract class WTI : NSObject
		{
			protected int hc;

			private string backupFile;

			private IList<PTI> runList;

			private int progress;

			private int maxProgress;

			private XTI state;

			protected LMH hi;

			protected LMH hj;

			protected KTI hk;

			protected MMK hl;

			protected YQK hm;

			protected long reportProgressInterval;

			/// <summary>
			/// The size of the source's data that the job copies, summed by I() over its items; the
			/// jobs' BB gives it.
			/// </summary>
			protected long hn;

			public event ProgressChangedEventHandler ProgressChanged;

            public WTI(int typeID, LMH srcdev, LMH destdev, KTI data)
			{
				this.hm = default(YQK);
				this.runList = new List<PTI>();
				this.hc = typeID;
				this.hi = srcdev;
				this.hj = destdev;
				this.hk = data;
				this.reportProgressInterval = 0L;
				this.I();
			}

			protected virtual void I()
			{
			}

			/// <summary>
			/// Prepares the destination before the copy (JTI.Prepare). The jobs override it and end in
			/// the ready state, as this one does.
			/// </summary>
			public virtual void Z()
			{
				this.State = XTI.AB;
			}

			/// <summary>
			/// Copies the job's data (JTI.Transfer): true when the job ran to its end.
			/// </summary>
			public abstract bool AB();

			public void Report(ProgressChangedEventHandler ProgressChanged, object sender, ProgressChangedEventArgs e)
			{
				// The handler always runs on the main thread, whichever thread reported.
				this.InvokeOnMainThread(delegate
				{
					ProgressChanged(sender, e);
				});
			}

			public void Report(BKK fun, object sender, CKK e)
			{
				this.InvokeOnMainThread(delegate
				{
					fun(sender, e);
				});
			}

			public void ReportOut(ProgressChangedEventHandler ProgressChanged, object sender, ProgressChangedEventArgs e)
			{
				this.InvokeOnMainThread(delegate
				{
					ProgressChanged(sender, e);
				});
			}

			public void ReportOut(BKK fun, object sender, CKK e)
			{
				this.InvokeOnMainThread(delegate
				{
					fun(sender, e);
				});
			}

			protected void SetProgressComplete()
			{
				int value = -this.maxProgress;
				this.SetProgress(value, true);
			}

			public void SetProgress(int value, bool add = true)
			{
				// Zero and negative values are ignored, so neither maxProgress nor the window
				// changes for them.
				if (value > 0)
				{
					if (add)
					{
						// With add, the amount also grows the total. Without it, the amount is
						// only forwarded to the window.
						this.maxProgress += value;
					}
					this.UpdateProgress(value);
				}
			}

			private void UpdateProgressUI()
			{
			}

			protected virtual void UpdateProgress(int value)
			{
				if (this.hk != null)
				{
					this.hk.AB(this.hc, value);
				}
			}

			protected void ReportProgress(object sender, ProgressChangedEventArgs e)
			{
			}

			protected void ReportProgressUI(object sender, ProgressChangedEventArgs e)
			{
			}

			public virtual bool CheckContinue()
			{
				return false;
			}

			public virtual void SetCheckContinue()
			{
			}

			protected void SetErrorInfo(object sender, CKK value)
			{
				QTI state;
				AKK evenarg = value.Response;
				switch (evenarg)
				{
				case AKK.Success:
					state = QTI.Completed;
					break;
				case AKK.Stopped:
					state = QTI.Stop;
					break;
				case AKK.Failed:
				case AKK.Error:
				default:
					state = QTI.Error;
					break;
				}
				// Every item is flagged RegisterError. Items already in Error or Stop keep that
				// state, so a job-wide result never overwrites an item's own failure.
				foreach (PTI current in this.RunList)
				{
					current.RegisterError = true;
					if (current.State != QTI.Error)
					{
						if (current.State != QTI.Stop)
						{
							current.State = state;
						}
					}
				}
			}

			protected void ExceptionHandle(object sender, RNK e)
			{
				this.InvokeOnMainThread(delegate
				{
					this.OnExceptionHandle(sender, e);
				});
			}

			protected void OnExceptionHandle(object sender, RNK e)
			{
				// Marked handled before any branch runs, so even names with no branch here count
				// as handled.
				e.IsHandled = true;
				VQI ret;
				string ex = e.Name;
				if (ex != null)
				{
					if (ex == "com.apple.mobiledevice.deviceinfo")
					{
						string path = this.hk.HB.SelectPath();
						// An empty or cancelled path choice cancels the operation.
						if (!string.IsNullOrEmpty(path))
						{
							e.Result = path;
						}
						else
						{
							e.Cancel = true;
							this.hk.I();
						}
					}
					else if (ex == "ExcStationDMY")
					{
						if (e.Level == RMK.Error)
						{
							// Only Error-level events of this kind show an alert.
							this.ShowAlert(ERK.Information, KVI.I(5944));
						}
					}
					else if (ex == "ExcDmApplication_iPhone")
					{
						if (this.State == XTI.Stopped)
						{
							ret = this.ConfirmStopped();
						}
						else
						{
							ret = this.ConfirmContinue();
						}
						// A reply below OK means the user declined. The transfer is cancelled and
						// the transfer window closes.
						if (ret < VQI.OK)
						{
							e.Cancel = true;
							this.hk.I();
							this.hk.HB.TransferWindow.Close();
						}
					}
					else if (ex == "ExcMakeIpa")
					{
						ret = this.ShowAlert(ERK.ErrorQuestion, AWM.I(KVI.I(15516), KVI.I(15591)));
						if (ret < VQI.OK)
						{
							e.Cancel = true;
							this.hk.I();
						}
					}
				}
			}

			public VQI ShowAlert(ERK alertType, string message)
			{
				NSAlert alert = this.hk.HB.PB(alertType);
				// Blocks until the user answers the sheet. This must run on the main thread, which
				// ExceptionHandle ensures.
				VQI ret = (VQI)alert.RunSheetModal(this.hk.HB.TransferWindow);
				return ret;
			}

			private VQI ConfirmStopped()
			{
				string message = AWM.I(KVI.I(15696), KVI.I(15731));
				return this.ShowAlert(ERK.StopQuestion, message);
			}

			private VQI ConfirmContinue()
			{
				string message = AWM.I(KVI.I(15877), KVI.I(15920));
				return this.ShowAlert(ERK.ContinueQuestion, message);
			}

			public virtual void FB()
			{
				MMK mMK = this.hl;
				if (mMK != null)
				{
					mMK.Dispose();
				}
				foreach (PTI current in this.RunList)
				{
					current.Clear();
				}
			}
            
			internal void GB(object sender, ProgressChangedEventArgs e)
			{
				this.OnFunProgressChanged(sender, e);
			}

			protected virtual void OnFunProgressChanged(object sender, ProgressChangedEventArgs e)
			{
				ProgressChangedEventHandler handler = this.ProgressChanged;
				if (handler != null)
				{
					handler(sender, e);
				}
			}

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int Progress
			{
				get
				{
					return this.progress;
				}
				set
				{
					if (this.progress != value)
					{
						this.progress = value;
						this.UpdateProgressUI();
					}
				}
			}

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public int MaxProgress
			{
				get
				{
					return this.maxProgress;
				}
				set
				{
					if (this.maxProgress != value)
					{
						this.maxProgress = value;
						this.UpdateProgressUI();
					}
				}
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public string BackupFile
			{
				get
				{
					return this.backupFile;
				}
				set
				{
					if (NVI.I(this.backupFile, value))
					{
						this.backupFile = value;
					}
				}
			}

			public int JB
			{
				get
				{
					return this.hc;
				}
			}

			/// <summary>
			/// The job's title, for the log.
			/// </summary>
			public string Text
			{
				get;
				set;
			}

			/// <summary>
			/// How many items the job copies: its units of the run's progress.
			/// </summary>
			public int Total
			{
				get;
				set;
			}

			/// <summary>
			/// Maps the job state to the window row selected by Type. Values not listed leave the
			/// row unchanged.
			/// </summary>
			private void UpdateState()
			{
				switch (this.state)
				{
				case XTI.Idle:
					this.hk.HB.TC(this.JB, DRK.Idle);
					break;
				case XTI.Running:
					this.hk.HB.TC(this.JB, DRK.Running);
					break;
				case XTI.Finished:
					this.hk.HB.TC(this.JB, DRK.Finished);
					break;
				case XTI.Stopping:
					this.hk.HB.TC(this.JB, DRK.Stopping);
					break;
				case XTI.Stopped:
					this.hk.HB.TC(this.JB, DRK.Stopped);
					break;
				case XTI.Cancel:
					this.hk.HB.TC(this.JB, DRK.Cancel);
					break;
				case XTI.Failed:
					this.hk.HB.TC(this.JB, DRK.Failed);
					break;
				}
			}

			[Browsable(false)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public XTI State
			{
				get
				{
					return this.state;
				}
				set
				{
					// Failed is terminal. Once set, later assignments are ignored, so a late
					// Running or Finished cannot hide a failure. The window refresh is marshalled
					// to the main thread.
					if (this.state != value && this.state != XTI.Failed)
					{
						this.state = value;
						this.InvokeOnMainThread(new NSAction(this.RefreshState));
					}
				}
			}

			public virtual void EB()
			{
			}

			public virtual long BB
			{
				get
				{
					return 0L;
				}
			}

			public virtual long CB
			{
				get
				{
					return 0L;
				}
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public IList<PTI> RunList
			{
				get
				{
					return this.runList;
				}
			}

			private void OnStateChanged(object sender, EventArgs e)
			{
			}

			public YQK Exception
			{
				get
				{
					return this.hm;
				}
			}

			public long ReportProgressInterval
			{
				get
				{
					return this.reportProgressInterval;
				}
			}

			private void RefreshState()
			{
				this.UpdateState();
			}
        }

    public abstract class YTI : WTI
		{
			protected AUI hp;

			public YTI(int typeID, LMH srcdev, LMH destdev, KTI data) : base(typeID, srcdev, destdev, data)
			{
			}

			protected bool DoTransferFile(XIH sourceFilesManager, XIH targetFilesManager, string srcDomain, string dstDomain, IJH targetname, bool bIsPersonalInfo, bool IsTransferApp)
			{
				// RegisterError is true exactly for app transfers.
				this.hp.RegisterError = IsTransferApp;
				return this.hp.Transfer(this.hk, this.hi, this.hj, sourceFilesManager, targetFilesManager, srcDomain, dstDomain, targetname, bIsPersonalInfo, IsTransferApp);
			}

			protected new void ReportProgress(object sender, ProgressChangedEventArgs e)
			{
				// Hides the empty base method. This applies only to calls made through a YTI
				// reference, which route progress into the item's step-weighted percent.
				this.hp.ReportProgress(sender, e);
			}
		}

    public partial class AUI : PTI
		{
			internal int totalSteps;

			internal int finishedSteps;

			private ZYJ sourceData;

			public AUI(WTI picWork, int serialNumber, string prefix, int progressWeight, object handle) : base(picWork, serialNumber, prefix, progressWeight, handle)
			{
			}

			private bool PackageOrUnpackFile(KTI data, LMH fromDevice, XIH fmManager, string srcDomain, IJH targetname, bool bIsPersonalInfo, out string outFile)
			{
				outFile = null;
				// Without personal info there is nothing to pack. outFile stays null, and Transfer
				// then reads the source directly.
				if (!bIsPersonalInfo)
				{
					return true;
				}
				string text = string.Empty;
				this.totalSteps++;
				// A Ground source reuses its existing backup file. If that file is missing, text
				// stays empty and packing runs on an empty path.
				if (fmManager.CD == CJH.Ground)
				{
					string backupFilePath = fmManager.NC;
					if (!string.IsNullOrEmpty(backupFilePath))
					{
						if (System.IO.File.Exists(backupFilePath))
						{
							text = backupFilePath;
						}
					}
				}
				else
				{
					// A device source needs an extra unpack step before packing, which counts as a
					// second step.
					this.totalSteps++;
					text = JUI.BackupData(data.BB, srcDomain);
					this.task = fmManager.EC(new TYJ(text), null, this);
					((NMK)this.task).ProgressChanged += new ProgressChangedEventHandler(this.ReportProgress);
					// A failed unpack marks the item Error and stops the transfer before packing.
					if (!this.task.Finish())
					{
						this.task = UVI.I;
						base.State = QTI.Error;
						base.ErrorMessage = AWM.I(KVI.I(14623), KVI.I(16007));
						return false;
					}
					this.task = UVI.I;
					this.finishedSteps++;
				}
				base.State = QTI.Running;
				OYH oYH = AUI.PackageOrUnpackFile(fmManager, text, targetname);
				oYH.ProgressChanged += new ProgressChangedEventHandler(this.ReportProgress);
				this.task = oYH;
				// When packing fails, the step still counts and the unpacked input is used in
				// place of the packed file.
				if (oYH.Finish())
				{
					this.finishedSteps++;
					outFile = oYH.OutFile;
				}
				else
				{
					this.finishedSteps++;
					outFile = text;
				}
                
				this.task = UVI.I;
				return true;
			}

			public bool Transfer(KTI data, LMH fromDevice, LMH toDevice, XIH source, XIH target, string srcDomain, string dstDomain, IJH targetname, bool bIsPersonalInfo, bool IsTransferApp)
			{
				if (data != null)
				{
					if (!data.IB)
					{
						Console.WriteLine("Unknown Version");
						FUI.PopupAlert(string.Format("Unknown Version", new object[0]));
						base.State = QTI.Error;
						return false;
					}
				}
				ZYJ empty = TZI.I;
                try
                {
                    base.State = QTI.Preparing;
                    ZJK temp = IYI.I(target);
                    if (temp != null)
                    {
                        temp.TD(source);
                    }
                    // Counters are reset per transfer. The starting step of 1 stands for the
                    // receive. PackageOrUnpackFile adds one step for packing and one more for
                    // unpacking from a device, so there are at most 3.
                    this.finishedSteps = 0;
                    this.totalSteps = 1;
                    string text;
                    bool flag = this.PackageOrUnpackFile(data, fromDevice, source, srcDomain, targetname, bIsPersonalInfo, out text);
                    if (!flag)
                    {
                        return false;
                    }
                    // A readable packed file is sent as is. Otherwise the source manager is read
                    // directly.
                    if (flag && !string.IsNullOrEmpty(text) && System.IO.File.Exists(text))
                    {
                        empty = new LYJ(text);
                    }
                    else
                    {
                        empty = new XHH(source, false);
                    }
                    // Cancellation is checked after packing but before anything is sent to the
                    // target.
                    if (data.EB)
                    {
                        return false;
                    }
                    if (empty != null)
                    {
                        // App transfers keep the source alive after this method returns, because
                        // the receive is not waited on. OnSendFile releases it when the receive
                        // completes.
                        if (IsTransferApp)
                        {
                            this.sourceData = empty;
                        }
                        this.task = ((YIH)target).WB(empty, new BKK(this.OnSendFile), VVI.I);
                        if (this.task != null)
                        {
                            ((NMK)this.task).ProgressChanged += new ProgressChangedEventHandler(this.OnTransferProgress);
                        }
                        // Only non-app transfers block on the receive here. App transfers count
                        // that step and finish through OnSendFile.
                        if (!IsTransferApp)
                        {
                            if (this.task != null)
                            {
                                this.task.Finish();
                            }
                            this.finishedSteps++;
                            this.task = UVI.I;
                        }
                    }
                    else
                    {
                        this.ReleaseSource();
                        base.State = QTI.Error;
                        base.ErrorMessage = AWM.I(KVI.I(14623), KVI.I(16007));
                    }
                }
                catch (Exception ex)
                {
                    base.State = QTI.Error;
                    base.ErrorMessage = ex.Message;
                    OUK.Z(KVI.I(16111), ex);
                }
                finally
                {
                    // For non-app transfers the source is always disposed here. A destination that
                    // did not reach Completed has its temporary chunks cleared. App transfers are
                    // cleaned up only after an error or a stop, since they may still be running.
                    if (!IsTransferApp)
                    {
                        if (empty != null)
                        {
                            NYJ.Dispose(empty);
                        }
                        if (this.State != QTI.Completed)
                        {
                            UZI.I(target).VT();
                        }
                    }
                    else
                    {
                        if (this.State == QTI.Error || this.State == QTI.Stop)
                        {
                            UZI.I(target).VT();
                            this.Cleanup();
                            this.ReleaseSource();
                        }
                    }
                }
				// A non-app transfer succeeds only when Completed. An app transfer counts as
				// successful while it is still in progress, so anything but Error or Stop returns
				// true.
				if (!IsTransferApp)
				{
					return this.State == QTI.Completed;
				}
				return this.State != QTI.Error && this.State != QTI.Stop;
			}

			public void ReportProgress(object sender, ProgressChangedEventArgs e)
			{
				// Combines the step count with the current task's percent. Example: totalSteps 3,
				// finishedSteps 1, task at 50% gives (100 + 50) / 3 = 50. totalSteps must be
				// nonzero, and Transfer sets it to 1 before any task can report.
				int percent = (this.finishedSteps * 100 + e.ProgressPercentage) / this.totalSteps;
				base.ReportPercent(percent);
			}

			protected void OnTransferProgress(object sender, ProgressChangedEventArgs e)
			{
				// Only app transfers set RegisterError (see DoTransferFile), so their items show
				// the RegisterError state while data is received.
				if (base.RegisterError)
				{
					base.State = QTI.RegisterError;
				}
				int percent = (this.finishedSteps * 100 + e.ProgressPercentage) / this.totalSteps;
				base.ReportPercent(percent);
			}

			public override void Clear()
			{
				base.Clear();
			}

			internal void OnSendFile(object sender, CKK e)
			{
				// The source is released on the calling thread before the result is handled on the
				// main thread.
				this.ReleaseSource();
				base.Invoke(delegate
				{
					this.SendFile(sender, e);
				});
			}

			private void SendFile(object sender, CKK e)
			{
				switch (e.Response)
				{
				case AKK.Success:
					base.ReportPercent(100);
					base.State = QTI.Completed;
					break;
				case AKK.Stopped:
					base.State = QTI.Stop;
					break;
				case AKK.Failed:
				case AKK.Error:
				default:
					base.State = QTI.Error;
                    base.ErrorMessage = e.Status;
                    System.Console.WriteLine("source data file packet failed, with reason: " + e.Status + " error code: " + e.Result);
				break;
				}
				// Any result other than Success clears the destination's temporary chunks,
				// including a user stop.
				if (e.Response != AKK.Success)
				{
					UZI.I(base.Handle).VT();
				}
				// RegisterError items add one unit of progress to both the job total and the
				// window when the send ends.
				if (base.RegisterError)
				{
					this.SetProgress(1, true);
				}
			}

			private void Cleanup()
			{
			}

			private void ReleaseSource()
			{
				System.IDisposable disposable = DXI.I(this.sourceData);
				if (disposable != null)
				{
					disposable.Dispose();
					// After disposal, the field returns to the same empty value that Transfer
					// starts from.
					this.sourceData = TZI.I;
				}
			}

			public static OYH PackageOrUnpackFile(XIH manager, IJH targetname)
			{
				return AUI.PackageOrUnpackFile(manager, string.Empty, targetname);
			}
		}
}
