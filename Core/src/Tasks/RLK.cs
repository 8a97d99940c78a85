using System;
using System.ComponentModel;
using System.Threading;

namespace A
{
	/// <summary>
	/// A task. Its work is the DLK given (or I() in a subclass); FB runs it on a worker thread, GE on
	/// the calling thread, KE runs another task as a sub-task. The task ends once, through UF or at
	/// the end of the work: the CKK is made, AF is raised, then the callback runs, and only then do
	/// the waiters of FE go on. A work that ends with a stop asked (AB) ends as AKK.Stopped.
	/// 006_A calls it ActionTask: Start is FB, Create makes a task over a typed handler, and a task
	/// queue (ITask) runs it on the queue's own thread.
	/// </summary>
	public class RLK : MMK, NMK, TLK, WMK, ZALRELIN.Device.IAsyncTaskEvents, ZALRELIN.Device.ITask
	{
		private readonly DLK work;
		private readonly object argument;
		private readonly BKK callback;
		private readonly object state;
		private readonly object sync = new object();
		private bool started;
		private bool done;
		private bool suspending;
		private int progress;
		private CKK result;
		private Thread finishing;
		private RLK child;
		private ProgressChangedEventHandler progressChanged;
		private string name;

		/// <summary>A task with no work; it is only started by its creator, if at all.</summary>
		public RLK()
		{
		}

		/// <summary>For subclasses that override I().</summary>
		public RLK(BKK callback, object state)
		{
			this.callback = callback;
			this.state = state;
		}

		public RLK(DLK work, object argument, BKK callback, object state) : this(callback, state)
		{
			this.work = work;
			this.argument = argument;
		}

		/// <summary>Raised when the task has finished, before the callback given at creation.</summary>
		public event BKK AF;

		public event QNK StepChanged;

		public event ProgressChangedEventHandler ZE
		{
			add { lock (this.sync) { this.progressChanged += value; } }
			remove { lock (this.sync) { this.progressChanged -= value; } }
		}

		public event ProgressChangedEventHandler ProgressChanged
		{
			add { this.ZE += value; }
			remove { this.ZE -= value; }
		}

		/// <summary>True once a stop was asked.</summary>
		public bool QB
		{
			get { return this.suspending; }
		}

		/// <summary>The last progress reported, in percent.</summary>
		public int QC
		{
			get { return this.progress; }
		}

		/// <summary>The name of the task: the one given to Create, else its work's method, or its class.</summary>
		public string CB
		{
			get { return this.name ?? (this.work != null ? this.work.Method.Name : this.GetType().Name); }
		}

		bool TLK.Suspending
		{
			get { return this.suspending; }
		}

		/// <summary>
		/// A task over a handler that takes one typed argument (006_A's ActionTask.Create). The task
		/// is named as given, or after the handler's method when the name is empty; it is not started.
		/// </summary>
		public static RLK Create<T1>(string name, ZALRELIN.Device.TaskHandler<T1> handler, T1 argument, BKK callback, object state)
		{
			RLK task = new RLK(delegate(RLK self, object unused) { return handler(self, argument); }, null, callback, state);
			task.name = string.IsNullOrEmpty(name) ? handler.Method.Name : name;
			return task;
		}

		/// <summary>As Create&lt;T1&gt;, over a handler that takes two typed arguments.</summary>
		public static RLK Create<T1, T2>(string name, ZALRELIN.Device.TaskHandler<T1, T2> handler, T1 first, T2 second, BKK callback, object state)
		{
			RLK task = new RLK(delegate(RLK self, object unused) { return handler(self, first, second); }, null, callback, state);
			task.name = string.IsNullOrEmpty(name) ? handler.Method.Name : name;
			return task;
		}

		/// <summary>Starts the task on a background worker thread (006_A's name of FB).</summary>
		public bool Start()
		{
			return this.FB();
		}

		/// <summary>Starts the task on a background worker thread; false when it was started before.</summary>
		public bool FB()
		{
			return this.FB(true);
		}

		/// <summary>Starts the task on a worker thread, a background one or not as asked.</summary>
		public bool FB(bool background)
		{
			if (!this.Begin())
			{
				return false;
			}
			Thread thread = new Thread(this.Run);
			thread.IsBackground = background;
			thread.Name = this.CB;
			thread.Start();
			return true;
		}

		/// <summary>Runs the task on the calling thread (or waits for it, if it runs already).</summary>
		public bool GE()
		{
			if (!this.Begin())
			{
				return this.FE();
			}
			this.Run();
			return this.FE();
		}

		/// <summary>
		/// Runs task on the calling thread as this task's sub-task: a stop asked of this task reaches
		/// it, also when asked before.
		/// </summary>
		public bool KE(RLK task)
		{
			bool stop;
			lock (this.sync)
			{
				this.child = task;
				stop = this.suspending;
			}
			try
			{
				if (stop)
				{
					task.AB();
				}
				return task.GE();
			}
			finally
			{
				lock (this.sync)
				{
					this.child = null;
				}
			}
		}

		/// <summary>Reports progress in percent to the ZE handlers, with the task's user state.</summary>
		public void LC(int percent)
		{
			ProgressChangedEventHandler handler;
			lock (this.sync)
			{
				this.progress = percent;
				handler = this.progressChanged;
			}
			if (handler != null)
			{
				handler(this, new ProgressChangedEventArgs(percent, this.state));
			}
		}

		void TLK.NotifyProgress(int percent)
		{
			this.LC(percent);
		}

		/// <summary>Asks the task to stop; a task not yet started will not run its work.</summary>
		public virtual void AB()
		{
			RLK running;
			lock (this.sync)
			{
				this.suspending = true;
				running = this.child;
			}
			if (running != null)
			{
				running.AB();
			}
		}

		/// <summary>Ends the task now with this result, unless it has ended already; gives the end.</summary>
		public CKK UF(bool succeeded)
		{
			return this.End(succeeded, null);
		}

		public bool FE()
		{
			return this.FE(Timeout.Infinite);
		}

		/// <summary>
		/// Waits for the end and tells whether the task succeeded. A task never started is run here,
		/// on the calling thread: a maker that hands a task back unstarted (002_A's KB and EC) leaves
		/// it to whoever waits for it, as 009_A's storage check and copies out do. Called from the
		/// task's own callbacks, it does not wait.
		/// </summary>
		public bool FE(int milliseconds)
		{
			if (this.Begin())
			{
				this.Run();
			}
			lock (this.sync)
			{
				if (!this.done && this.finishing != Thread.CurrentThread)
				{
					int deadline = Environment.TickCount + milliseconds;
					while (!this.done)
					{
						if (milliseconds < 0)
						{
							Monitor.Wait(this.sync);
							continue;
						}
						int left = deadline - Environment.TickCount;
						if (left <= 0)
						{
							return false;
						}
						Monitor.Wait(this.sync, left);
					}
				}
				return this.result != null && this.result.IB == AKK.Success;
			}
		}

		public bool Finish()
		{
			return this.FE();
		}

		/// <summary>Drops the progress and step handlers, so the task reports to no one any more.</summary>
		public void Dispose()
		{
			lock (this.sync)
			{
				this.progressChanged = null;
				this.StepChanged = null;
			}
		}

		/// <summary>Taken by a queue: from now on FE waits for it. False when it was started before.</summary>
		bool ZALRELIN.Device.ITask.Queue()
		{
			return this.Begin();
		}

		/// <summary>Runs the queued task on the calling thread (the queue's).</summary>
		void ZALRELIN.Device.ITask.Execute()
		{
			this.Run();
		}

		/// <summary>Ends a queued task that will not run as stopped: its callback hears AKK.Stopped.</summary>
		void ZALRELIN.Device.ITask.Cancel()
		{
			this.AB();
			this.End(false, null);
		}

		/// <summary>The work; the default runs the DLK given, and a task without one fails.</summary>
		protected virtual bool I(object argument)
		{
			return this.work != null && this.work(this, argument);
		}

		private bool Begin()
		{
			lock (this.sync)
			{
				if (this.started)
				{
					return false;
				}
				this.started = true;
				return true;
			}
		}

		private void Run()
		{
			bool succeeded = false;
			Exception error = null;
			if (!this.suspending)
			{
				try
				{
					succeeded = this.I(this.argument);
				}
				catch (Exception e)
				{
					error = e;
				}
			}
			this.End(succeeded, error);
		}

		private CKK End(bool succeeded, Exception error)
		{
			CKK end;
			lock (this.sync)
			{
				if (this.result != null)
				{
					return this.result;
				}
				AKK how = error != null ? AKK.Error : (succeeded ? AKK.Success : (this.suspending ? AKK.Stopped : AKK.Failed));
				end = new CKK(how, error, this.state, error != null ? error.Message : null, error != null ? error.HResult : 0);
				this.result = end;
				this.started = true;
				this.finishing = Thread.CurrentThread;
			}
			try
			{
				BKK finished = this.AF;
				if (finished != null)
				{
					finished(this, end);
				}
				if (this.callback != null)
				{
					this.callback(this, end);
				}
			}
			finally
			{
				lock (this.sync)
				{
					this.done = true;
					this.finishing = null;
					Monitor.PulseAll(this.sync);
				}
			}
			return end;
		}
	}
}
