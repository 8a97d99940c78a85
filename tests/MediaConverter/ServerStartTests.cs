using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests.MediaConverter
{
    /// <summary>The converter server's start (KEM), run as its own process as the exe runs.</summary>
    public class ServerStartTests
    {
        private static Process Start(string arguments)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ServerStartTests).Assembly.Location), "MediaConverter.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardError = true };
            return Process.Start(info);
        }

        [Fact]
        public void WithoutTheSwitchTheServerEndsAtOnce()
        {
            using (Process server = Start("-other"))
            {
                Assert.True(server.WaitForExit(2000));
                Assert.True(server.ExitCode == 0, server.StandardError.ReadToEnd());
            }
        }

        [Fact]
        public void WithTheSwitchTheServerRunsItsLoopUntilItsLifetimeEnds()
        {
            // The switch is the string table's text at offset 221, given with '/' and in another case.
            using (Process server = Start("/#221"))
            {
                Assert.False(server.WaitForExit(1500));
                Assert.True(server.WaitForExit(10000));
                Assert.True(server.ExitCode == 0, server.StandardError.ReadToEnd());
            }
        }
    }
}
