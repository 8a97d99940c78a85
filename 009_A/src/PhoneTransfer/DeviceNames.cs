using System;
using A;
using MonoMac.AppKit;

namespace PhoneTransfer
{
	/// <summary>
	/// One class under two sets of names: the device slot is QSI's UQI and the readable
	/// DeviceController, the device manager's list is QSI's PHE.I.I() and GetDevices(), and
	/// DeviceController names the device model, the main window (UQK), the
	/// modal manager (MUI) and the usage data (GUI) by readable names of another build. These are
	/// the names each side calls, on the members that do the work. The main window's panel state,
	/// busy state, guide windows and start button, which only DeviceController asks for, are here
	/// too: the panel and busy states are shown as UQK shows its views, the guides are the LG PTP
	/// (0) and helper-install (1) tip windows, the start button is UQK's copy button.
	/// </summary>
	internal static class DeviceNames
	{
		// QSI's names of a slot.
		extension(DeviceController slot)
		{
			public MQI FB
			{
				get { return slot.FlowType; }
				set { slot.FlowType = value; }
			}

			public MQI l
			{
				get { return slot.CurrentFlowType; }
				set { slot.CurrentFlowType = value; }
			}

			public bool q
			{
				get { return slot.IsAuthorizing; }
			}

			public void GB()
			{
				slot.Refresh();
			}

			public void LB()
			{
				slot.Reload();
			}

			public void MB()
			{
				slot.Connect();
			}

			public void PB()
			{
				slot.Cancel();
			}

			public void I(LMH first, LMH second)
			{
				slot.SelectNextDevice(first, second);
			}
		}

		// QSI's name of the device manager's list.
		extension(DeviceManager manager)
		{
			public LMH[] I()
			{
				return manager.GetDevices();
			}
		}

		// DeviceController's names of the device model.
		extension(LMH device)
		{
			public HIH DeviceInfo
			{
				get { return device.NC; }
			}

			public RYD Connection
			{
				get { return device.AC; }
			}

			public EPH Storage
			{
				get { return device.YB; }
			}
		}

		extension(HIH info)
		{
			public UFE Platform
			{
				get { return info.DR; }
			}
		}

		extension(QJK info)
		{
			public MMK CreateSyncTask(BKK callback, object state)
			{
				return info.KB(callback, state);
			}
		}

		extension(RYD connection)
		{
			public ZYD State
			{
				get { return connection.ED; }
			}

			public FFE Endpoint
			{
				get { return connection.ZD; }
			}

			public MMK CreateConnectTask(CZD kind, IntPtr argument, NZD options, BKK callback, object state)
			{
				return connection.UB(kind, argument, options, callback, state);
			}

			public MMK CreateReloadTask(BKK callback, object state)
			{
				return connection.ZB(GZD.DeviceConnector, callback, state);
			}
		}

		extension(FFE endpoint)
		{
			public string Id
			{
				get { return endpoint.WC; }
			}
		}

		extension(MMK task)
		{
			/// <summary>Starts a task that is not running yet.</summary>
			public void Start()
			{
				RLK work = task as RLK;
				if (work != null)
				{
					work.FB();
				}
			}

			public void Cancel()
			{
				task.AB();
			}
		}

		extension(EPH storage)
		{
			public FPH Internal
			{
				get { return storage.XO; }
			}

			public FPH External
			{
				get { return storage.YO; }
			}

			public FPH SystemPartition
			{
				get { return storage.VC; }
			}
		}

		extension(FPH volume)
		{
			public long Capacity
			{
				get { return volume.I; }
			}
		}

		// DeviceController's names of the modal manager.
		extension(MUI)
		{
			public static MUI GetDefault()
			{
				return MUI.I();
			}
		}

		extension(MUI manager)
		{
			public int RunModal(NSWindow window)
			{
				return manager.I(window);
			}
		}

		// DeviceController's names of the usage data: a value set, marked, added; an event begun is
		// marked.
		extension(GUI)
		{
			public static void Set(string name, string value)
			{
				GUI.Z(name, value);
			}

			public static void Mark(string name, string value)
			{
				GUI.AB(name, value);
			}

			public static void Add(string name, string value)
			{
				GUI.BB(name, value);
			}

			public static void Begin(string name)
			{
				GUI.AB(name, string.Empty);
			}
		}

		// DeviceController's names of the main window.
		extension(UQK window)
		{
			public NSAlert CreateAlert(AlertKind kind, string deviceName)
			{
				return NSAlert.WithMessage(kind.ToString(), null, null, null, deviceName ?? string.Empty);
			}

			public void SetDeviceName(PanelSide side, string name)
			{
				window.IB(Side(side), name);
			}

			public void SetDeviceImage(PanelSide side, NSImage image)
			{
				window.GB(Side(side), image);
			}

			public void SetProgress(PanelSide side, float progress)
			{
				window.FB(Side(side), progress);
			}

			public void SetPanelState(PanelSide side, PanelView view)
			{
				Screen.Show("view", "panelState", Side(side), view);
			}

			public void SetBusyState(BusyState state)
			{
				Screen.Show("view", "busy", state);
			}

			public NSWindow GetGuideWindow(int index)
			{
				return index == 1 ? window.InstallDeamonWindow : window.LGPTPWindow;
			}

			public void StartButtonClicked(PanelSide side, bool automatic)
			{
				window.Delegate.CB();
			}

			public void Reload()
			{
				window.ED();
			}
		}

		private static XQK Side(PanelSide side)
		{
			return side == PanelSide.Right ? XQK.Destination : XQK.Source;
		}
	}
}
