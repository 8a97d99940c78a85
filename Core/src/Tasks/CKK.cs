using System;
using System.ComponentModel;

namespace A
{
	/// <summary>
	/// The end of a task, given to its callbacks: IB (also Response) says how it ended, UserState is
	/// the state given at the start, Status the message and Result (also ONK.JB) the error code.
	/// A work that threw ends as AKK.Error with the exception as Error, its message as Status and
	/// its HResult as the code. 006_A calls it TaskCompletedEventArgs, and IB State.
	/// </summary>
	public class CKK : AsyncCompletedEventArgs, ONK
	{
		private readonly AKK ib;
		private readonly string status;
		private readonly int code;

		public CKK(AKK result, Exception error, object userState, string status, int code)
			: base(error, result == AKK.Stopped, userState)
		{
			this.ib = result;
			this.status = status;
			this.code = code;
		}

		public AKK IB
		{
			get { return this.ib; }
		}

		public AKK Response
		{
			get { return this.ib; }
		}

		public AKK State
		{
			get { return this.ib; }
		}

		public string Status
		{
			get { return this.status; }
		}

		public int Result
		{
			get { return this.code; }
		}

		int ONK.JB
		{
			get { return this.code; }
		}
	}
}
