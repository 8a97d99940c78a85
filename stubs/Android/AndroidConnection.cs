// Part of the Android phone's stand-in (see AndroidPhone.cs): its connection (RYD and its events).
// The connect (UB, CZD.Full) waits while the phone's device.ini says usbdebugging=off, then while
// it says authorized=no, telling each as a connect step that the device slot prompts for; when
// both are on it tells that it is connected and that the connection is set up. A connector
// request (ZB) connects anew, unless a listener holds it back. The phone leaving the bus loses
// the connection. It holds the phone's services: the wipe (KNC, AndroidWipe).
using System;
using System.ComponentModel.Design;
using System.Threading;
using A;

namespace Android
{
	internal sealed class AndroidConnection : RYD, VYD, IServiceProvider
	{
		private readonly AndroidPhone phone;
		private readonly ServiceContainer services = new ServiceContainer();
		private ZYD state;
		private AZD lost;
		private bool present = true;
		private bool initialized;
		private RLK detecting;

		public AndroidConnection(AndroidPhone phone)
		{
			this.phone = phone;
			this.services.AddService(typeof(KNC), new AndroidWipe(phone));
			IHE.I.Removed += this.OnPhoneRemoved;
		}

		public event HZD RD;

		public event EZD QD;

		public event EventHandler WD;

		public event EventHandler PD;

		public event HZD StateChanged
		{
			add { this.RD += value; }
			remove { this.RD -= value; }
		}

		public event EventHandler Lost
		{
			add { this.WD += value; }
			remove { this.WD -= value; }
		}

		public event EventHandler Initialized;

		public event HZD Connecting;

		public event ConnectionStepEventHandler StepChanged;

		public bool BD
		{
			get { return this.state == ZYD.Connected; }
		}

		public ZYD ED
		{
			get { return this.state; }
		}

		public AZD FD
		{
			get { return this.lost; }
		}

		/// <summary>A phone that has authorized the computer trusts it.</summary>
		public YYD GD
		{
			get { return this.initialized ? YYD.Trusted : YYD.None; }
		}

		public FFE ZD
		{
			get { return this.phone.Phone; }
		}

		public bool IsInitialized
		{
			get { return this.initialized; }
		}

		public PromptPhase Phase { get; set; }

		/// <summary>Connects (CZD.Full); the phone takes no other command.</summary>
		public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state)
		{
			return command == CZD.Full ? this.StartConnect(callback, state) : new GMK(false, callback, state);
		}

		public MMK ZB(GZD request, BKK callback, object state)
		{
			FZD e = new FZD(request);
			EZD asking = this.QD;
			if (asking != null)
			{
				asking(this, e);
			}
			return e.Cancel ? new GMK(false, callback, state) : this.StartConnect(callback, state);
		}

		/// <summary>The phone opens no sessions.</summary>
		public MMK VB(BZD request, NZD options, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		/// <summary>Stops the connect that waits for the phone.</summary>
		public void CancelDetect()
		{
			RLK task = this.detecting;
			if (task != null)
			{
				task.AB();
			}
		}

		public object GetService(Type serviceType)
		{
			return this.services.GetService(serviceType);
		}

		private MMK StartConnect(BKK callback, object state)
		{
			RLK task = new RLK((self, unused) => this.Connect(self), null, callback, state);
			this.detecting = task;
			task.FB();
			return task;
		}

		private bool Connect(RLK task)
		{
			this.initialized = false;
			this.state = ZYD.Connecting;
			HZD connecting = this.Connecting;
			if (connecting != null)
			{
				connecting(this, new IZD(this.state));
			}
			ConnectionStep asked = ConnectionStep.Connected;
			ConnectionStep step;
			while ((step = this.Step()) != ConnectionStep.Connected && this.present && !task.QB)
			{
				// Each step is told once, on a thread of its own: the slot's prompt holds it.
				if (step != asked)
				{
					ConnectionStep told = asked = step;
					ThreadPool.QueueUserWorkItem(unused => this.Tell(told));
				}
				Thread.Sleep(100);
			}
			bool connected = step == ConnectionStep.Connected && this.present && !task.QB;
			if (connected && asked != ConnectionStep.Connected)
			{
				this.Tell(ConnectionStep.Connected);
			}
			this.state = connected ? ZYD.Connected : ZYD.Disconnected;
			this.initialized = connected;
			this.OnStateChanged();
			EventHandler done = this.Initialized;
			if (connected && done != null)
			{
				done(this, EventArgs.Empty);
			}
			return connected;
		}

		/// <summary>What the phone waits for before it connects, as its device.ini tells it now.</summary>
		private ConnectionStep Step()
		{
			if (this.phone.Is("usbdebugging", "off"))
			{
				return ConnectionStep.UsbDebuggingRequired;
			}
			return this.phone.Is("authorized", "no") ? ConnectionStep.AuthorizationRequired : ConnectionStep.Connected;
		}

		private void Tell(ConnectionStep step)
		{
			ConnectionStepEventHandler handler = this.StepChanged;
			if (handler != null)
			{
				handler(this, new ConnectionStepEventArgs(step));
			}
		}

		private void OnPhoneRemoved(DGE removed)
		{
			if (removed != this.phone.Phone)
			{
				return;
			}
			IHE.I.Removed -= this.OnPhoneRemoved;
			this.present = false;
			this.initialized = false;
			this.state = ZYD.Disconnected;
			this.lost = AZD.Disconnected;
			this.OnStateChanged();
			EventHandler gone = this.WD;
			if (gone != null)
			{
				gone(this, EventArgs.Empty);
			}
			EventHandler error = this.PD;
			if (error != null)
			{
				error(this, EventArgs.Empty);
			}
		}

		private void OnStateChanged()
		{
			HZD changed = this.RD;
			if (changed != null)
			{
				changed(this, new IZD(this.state));
			}
		}
	}
}
