using System;
using System.Collections.Generic;
using System.Linq;
using A;
using PhoneTransfer;
using Xunit;

namespace Tests.Program
{
	/// <summary>
	/// The device manager over the bus, a device slot, and the content selector the copy reads.
	/// The device manager is one for the program, so these run one at a time (the collection).
	/// </summary>
	[Collection(DeviceTests.Collection)]
	public class DeviceTests
	{
		public const string Collection = "The device manager and the program's settings";

		[Fact]
		public void PhonesOnTheBusBecomeDevicesThroughTheirPlatformsPlugInAndLeaveWhenUnplugged()
		{
			using (var plugIn = new TestPlugIn(UFE.iOS)) {
				var removed = new List<LMH>();
				Action<LMH> onRemoved = device => removed.Add(device);
				PHE.I.DeviceRemoved += onRemoved;
				try {
					plugIn.Plug("first", "iOS", "S1");
					plugIn.Plug("second", "LockDown", "S2");
					Assert.True(TestPlugIn.Until(() => IHE.I.Count() == 2));
					// The phone waiting to be trusted is seen on the bus, but no plug-in makes a device of it.
					Assert.True(TestPlugIn.Until(() => PHE.I.Count == 1));
					LMH device = PHE.I.GetDevices().Single();
					Assert.Equal("S1", device.NC.SerialNumber);

					plugIn.Unplug("first");
					Assert.True(TestPlugIn.Until(() => removed.Count == 1));
					Assert.Same(device, removed.Single());
					Assert.Equal(0, PHE.I.Count);
					Assert.Equal(UFE.LockDown, IHE.I.Single().DR);
				} finally {
					PHE.I.DeviceRemoved -= onRemoved;
				}
			}
		}

		[Fact]
		public void ASlotGivenAConnectedPhoneIsReadyAndTellsSoAndIsEmptyAgainWithoutIt()
		{
			// As QSI joins it: a panel of the main window.
			YQI slot = new DeviceController { MainController = new UQK() };
			var phone = new TestDevice(new DGE("/bus/a", "A", "S1", "Maker", "Model", UFE.Android));
			int ready = 0, changed = 0;
			slot.DB += (sender, e) => ready++;
			slot.CB += (sender, e) => changed++;

			slot.BB = phone;
			Assert.Equal(ZQI.Ready, slot.AB);
			Assert.Equal(1, ready);

			slot.BB = null;
			Assert.Equal(ZQI.NoDevice, slot.AB);
			Assert.Equal(2, changed);
		}

		[Fact]
		public void EachCategoryCheckedInTheSelectorIsTheFlagOfItsTaskInTheSelectionTheCopyReadsWhileBothPhonesHoldIt()
		{
			using (var bus = new TestPlugIn()) {
				bus.Plug("a", "WinPhone", "W1");
				bus.Plug("b", "WinPhone", "W2");
				Assert.True(TestPlugIn.Until(() => PHE.I.Count == 2));
				var selector = new JSI { I = PHE.I.GetDevices()[0], Z = PHE.I.GetDevices()[1] };
				var flags = new Dictionary<int, Func<WQI, bool>> {
					{ 1, w => w.I }, { 2, w => w.AB }, { 4, w => w.BB }, { 8, w => w.CB },
					{ 16, w => w.DB }, { 32, w => w.EB }, { 64, w => w.FB }, { 128, w => w.Z },
				};
				foreach (KeyValuePair<int, Func<WQI, bool>> category in flags) {
					selector.EB(true);
					selector.IB((YQK)category.Key, true);
					WQI selection = selector.HB();
					// A WinPhone has no apps list (LB) nor data exchange (SB): those categories are not checked.
					bool held = category.Key != 8 && category.Key != 128;
					Assert.Equal(held, category.Value(selection));
					Assert.Equal(held ? 1 : 0, flags.Values.Count(flag => flag(selection)));
					Assert.Equal(held, selector.BB);
				}
				// A column of the table is no category; clearing with the checks drops them.
				selector.IB((YQK)1, true);
				selector.IB(YQK.Category, true);
				selector.IB(YQK.Category, false);
				Assert.True(selector.HB().I);
				selector.EB(true);
				Assert.False(selector.BB);
				// A check kept across a change of the pair is given to the copy only while both hold it.
				selector.IB((YQK)1, true);
				selector.Z = new TestDevice(new DGE("/bus/c", "C", "S3", "Maker", "Model", UFE.Android));
				Assert.True(selector.BB);
				Assert.False(selector.HB().I);
			}
		}
	}
}
