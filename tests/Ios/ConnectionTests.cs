using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using A;
using Tests.Program;
using Xunit;

namespace Tests.Ios
{
	/// <summary>The iOS phone's connection (004's connection object) as the device slot drives it.</summary>
	[Collection(DeviceTests.Collection)]
	public class ConnectionTests
	{
		[Fact]
		public void ALockedPhoneAsksForItsPasscodeAndConnectsOnceUnlocked()
		{
			using (var phone = new IosPhone("locked=yes\n")) {
				var steps = new List<ConnectionStep>();
				var connection = (VYD)phone.Device.AC;
				connection.StepChanged += (sender, e) => { lock (steps) steps.Add(e.Step); };
				MMK task = phone.Device.AC.UB(CZD.Full, IntPtr.Zero, NZD.None, null, null);
				Assert.True(TestPlugIn.Until(() => phone.Device.AC.ED == ZYD.PasscodeLocked));
				Assert.False(task.FE(300));
				phone.Set("locked=no\n");
				Assert.True(task.FE(20000));
				Assert.Equal(ZYD.Connected, phone.Device.AC.ED);
				Assert.True(phone.Device.AC.IsInitialized);
				lock (steps) {
					// Asked once, however long the phone stays locked.
					Assert.Single(steps, ConnectionStep.UnlockRequired);
					Assert.Equal(ConnectionStep.Connected, steps[steps.Count - 1]);
				}
			}
		}

		[Fact]
		public void APhoneThatWaitsForTrustAsksForItAndACancelStopsTheConnect()
		{
			using (var phone = new IosPhone("trusted=no\n")) {
				var steps = new List<ConnectionStep>();
				((VYD)phone.Device.AC).StepChanged += (sender, e) => { lock (steps) steps.Add(e.Step); };
				MMK task = phone.Device.AC.UB(CZD.Full, IntPtr.Zero, NZD.None, null, null);
				Assert.True(TestPlugIn.Until(() => phone.Device.AC.ED == ZYD.TrustRequired));
				phone.Device.AC.CancelDetect();
				Assert.False(task.FE(20000));
				Assert.False(phone.Device.AC.BD);
				lock (steps)
					Assert.Contains(ConnectionStep.AuthorizationRequired, steps);
			}
		}

		[Fact]
		public void ARestartAsksTheListenersSendsTheRequestAndDetachesThePhone()
		{
			using (var phone = new IosPhone()) {
				Assert.True(phone.Connect());
				int asked = 0;
				bool lost = false;
				PhoneTransfer.DeviceManager.Instance.ConnectionRequested += (sender, e) => asked++;
				((VYD)phone.Device.AC).Lost += (sender, e) => lost = true;
				MMK restart = phone.Device.AC.UB(CZD.Reboot, IntPtr.Zero, NZD.None, null, null);
				Assert.True(TestPlugIn.Until(() => lost));
				Assert.Equal(1, asked);
				Assert.Equal(ZYD.Disconnected, phone.Device.AC.ED);
				Assert.Equal(AZD.Disconnected, phone.Device.AC.FD);
				// The phone folder stays: the task waits for the phone to drop off until it is stopped.
				restart.AB();
				Assert.True(restart.FE(20000));
				Assert.Contains("#271: #340=#355", File.ReadAllText(Path.Combine(phone.Folder, "service.log")));
			}
		}

		[Fact]
		public void ARestartHeldBackByAListenerDoesNotReachThePhone()
		{
			using (var phone = new IosPhone()) {
				Assert.True(phone.Connect());
				A.EZD holdBack = (sender, e) => e.Cancel = true;
				PhoneTransfer.DeviceManager.Instance.ConnectionRequested += holdBack;
				try {
					Assert.False(phone.Device.AC.UB(CZD.Reboot, IntPtr.Zero, NZD.None, null, null).FE(20000));
					Assert.Equal(ZYD.Connected, phone.Device.AC.ED);
					Assert.False(File.Exists(Path.Combine(phone.Folder, "service.log")));
				} finally {
					PhoneTransfer.DeviceManager.Instance.ConnectionRequested -= holdBack;
				}
			}
		}
	}
}
