/*
 * Top-level message store for one device: it holds the folder list and a root folder flagged as
 * used, and queues new messages in that root folder. Notifications are passed on through YM.
 */
using System.Collections.Generic;

namespace A;

internal class XFK : JOH
{
	private JEK device;

	private QFK folders;

	private WFK rootFolder;

	public XFK(JEK device)
	{
		this.device = device;
		folders = new QFK(this);
		rootFolder = new WFK(this, 0, string.Empty, used: true);
	}

	public ROH PM(string recipients, string body, SOH messageType, BKK callback, out MMK operation)
	{
		if (!string.IsNullOrEmpty(recipients) && !string.IsNullOrEmpty(body))
		{
			UFK uFK = rootFolder.IT.JB(messageType, recipients, body);
			operation = uFK.GZ(callback, SyncLock.Root);
			return uFK;
		}
		operation = null;
		return null;
	}

	public MMK AB(BKK I, object Z)
	{
		return null;
	}

	public MMK BB(ZMH I, BKK Z, object AB)
	{
		return null;
	}

	public MMK CB(ZMH I, BKK Z, object AB)
	{
		return null;
	}

	private void OnNotification(LOH notification)
	{
		// The null-conditional call skips raising the event when no handler is attached.
		YM?.Invoke(this, notification);
	}

	public int TM
	{
		get
		{
			// A completed sync of the root list gives its Count directly; otherwise the counts of
			// all folders in the list are summed.
			if (rootFolder.IT.SyncState == RJK.Completed)
			{
				return rootFolder.IT.Count;
			}
			int num = 0;
			foreach (OOH item in (IEnumerable<OOH>)folders)
			{
				WFK folder = WFKCast.From(item);
				num += folder.IT.Count;
			}
			return num;
		}
	}

	public JEK GZ => device;

	public NOH ET => folders;

	NOH JOH.ET => folders;

	MOH JOH.FT => rootFolder.IT;

	public SFK FT => rootFolder.IT;

	public POH IB => POH.Default;

	public event KOH YM;
}
