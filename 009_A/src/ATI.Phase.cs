using System.Collections.Generic;
using System.ComponentModel;

namespace A
{
	/// <summary>
	/// The apps job's other half: the names its own half gives the job's title, count, state, items
	/// and handlers, which are the task base's (WTI, YTI), and the end of one app's copy.
	/// </summary>
	public partial class ATI
	{
		private string PhaseTitle
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		private int TaskCount
		{
			get { return this.Total; }
			set { this.Total = value; }
		}

		private XTI SubPhase
		{
			get { return this.State; }
			set { this.State = value; }
		}

		private IList<PTI> WipeTaskList
		{
			get { return this.RunList; }
		}

		private void UpdateProgress(int value, bool add)
		{
			this.SetProgress(value, add);
		}

		private void OnStepChanged(object sender, RNK e)
		{
			this.ExceptionHandle(sender, e);
		}

		private void OnTaskProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			this.ReportProgress(sender, e);
		}

		private void OnTaskCompleted(object sender, CKK e)
		{
			this.SetErrorInfo(sender, e);
		}

		/// <summary>
		/// The end of one app's copy to the destination (WB), on the main thread: the app's item
		/// ends completed, stopped, or failed with the text of its error code (HB), which the
		/// transfer window shows.
		/// </summary>
		private void IB(object sender, CKK e)
		{
			switch (e.Response)
			{
			case AKK.Success:
				this.hp.ReportPercent(100);
				this.hp.State = QTI.Completed;
				break;
			case AKK.Stopped:
				this.hp.State = QTI.Stop;
				break;
			default:
				this.hp.ErrorMessage = HB(e.Result, e.Status);
				this.hp.State = QTI.Error;
				break;
			}
		}
	}
}
