using System;
using System.IO;
using A;
using MonoMac.AppKit;
using Xunit;

namespace Tests.Program
{
	/// <summary>
	/// The main window's logic (QSI) as the program joins it (FVI.FB, then OrderToBackup): phones
	/// plugged in and out fill the source and destination slots by the transfer mode, a phone
	/// waiting to be trusted is prompted for, and the device-count limit. The phones that become
	/// devices are the tests' plug-in's (no plug-in part is in the build); the one waiting to be
	/// trusted needs none.
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class SlotTests : IDisposable
	{
		private readonly string config = Path.Combine(Path.GetTempPath(), "pt-slots-" + Guid.NewGuid().ToString("N"), "PhoneTransfer.ini");

		public SlotTests()
		{
			VUI.I = new VUI(this.config);
		}

		public void Dispose()
		{
			if (Directory.Exists(Path.GetDirectoryName(this.config)))
				Directory.Delete(Path.GetDirectoryName(this.config), true);
		}

		private static UQK Start()
		{
			var view = new UQK();
			var slots = new QSI();
			view.Delegate = new CVI(slots);
			slots.PB(view);
			return view;
		}

		private static FRK Side(UQK view, XQK side)
		{
			return view.Delegate.HB(side);
		}

		[Fact]
		public void PhonesPluggedInAndOutFillTheSlotsAsTheModeHasThem()
		{
			using (var plugIn = new TestPlugIn(UFE.iOS)) {
				UQK view = Start();
				view.SwitchMode(JRK.IOS, KRK.MacX86);
				// The iOS mode fills the destination first, then the source.
				plugIn.Plug("a", "iOS", "S1");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Destination) == FRK.iOS));
				Assert.Equal(FRK.None, Side(view, XQK.Source));
				plugIn.Plug("b", "iOS", "S2");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.iOS));
				// A phone unplugged leaves its slot.
				plugIn.Unplug("b");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.None));
				Assert.Equal(FRK.iOS, Side(view, XQK.Destination));
				// Left and entered again, the Android mode takes a phone for the destination only.
				plugIn.Plug("c", "iOS", "S3");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.iOS));
				view.LeaveMode(null);
				Assert.Equal(FRK.None, Side(view, XQK.Destination));
				view.SwitchMode(JRK.Android, KRK.MacX86);
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Destination) == FRK.iOS));
				Assert.Equal(FRK.None, Side(view, XQK.Source));
			}
		}

		[Fact]
		public void APhoneWaitingToBeTrustedIsPromptedForInTheIOSMode()
		{
			var output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try {
				using (var plugIn = new TestPlugIn()) {
					UQK view = Start();
					view.SwitchMode(JRK.IOS, KRK.MacX86);
					plugIn.Plug("locked", "LockDown", "L1");
					Assert.True(TestPlugIn.Until(() => output.ToString().Contains("view\ttrustPrompt")));
				}
			} finally {
				Console.SetOut(console);
			}
		}

		[Fact]
		public void TheDeviceCountLimitRefusesASourceNewToTheTallyOnceItHoldsTheLimit()
		{
			// Three phones copied to: the limit of a program that is not registered (UQK.FD).
			KUI.I("A:1|B:1|C:1|");
			using (var plugIn = new TestPlugIn(UFE.iOS)) {
				UQK view = Start();
				view.SwitchMode(JRK.IOS, KRK.MacX86);
				plugIn.Plug("destination", "iOS", "X");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Destination) == FRK.iOS));
				plugIn.Plug("new", "iOS", "D");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.iOS));
				Assert.Equal(1, view.Delegate.XB());

				// A source already in the tally is let through.
				plugIn.Unplug("new");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.None));
				plugIn.Plug("known", "iOS", "B");
				Assert.True(TestPlugIn.Until(() => Side(view, XQK.Source) == FRK.iOS));
				Assert.Equal(0, view.Delegate.XB());
			}
		}
	}
}
