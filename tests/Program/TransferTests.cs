using System;
using System.IO;
using A;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The transfer run (JTI) as far as it goes without a phone: its jobs read the phones' data from
    /// the start, and no plug-in in the build makes a phone yet.
    /// </summary>
    public class TransferTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "pt-transfer-" + Guid.NewGuid().ToString("N"), "PhoneTransfer.ini");

        public void Dispose()
        {
            if (Directory.Exists(Path.GetDirectoryName(file)))
                Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void ACancelBeforeTheCopyStartsLeavesTheRunCancelledThroughItsRelease()
        {
            VUI.I = new VUI(file);
            var run = new JTI(null, null, new WQI(), int.MaxValue, new UQK());
            Assert.Equal(LTI.I, run.CB);

            run.LB();
            Assert.True(run.EB);
            Assert.False(run.DB);

            run.I();
            Assert.Equal(LTI.CB, run.CB);
        }
    }
}
