using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The program run as a user runs it, "mono PhoneTransfer.exe", in a home of its own (its data
    /// folder and user defaults), typed at through its standard input; its output lines are read
    /// as they come.
    /// </summary>
    internal sealed class ProgramRun : IDisposable
    {
        private readonly Process process;
        private readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        private readonly StringBuilder errors = new StringBuilder();
        private readonly string home = Path.Combine(Path.GetTempPath(), "pt-home-" + Guid.NewGuid().ToString("N"));

        public ProgramRun(IDictionary<string, string> settings = null)
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ProgramRun).Assembly.Location), "PhoneTransfer.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"") {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            info.EnvironmentVariables.Remove("PHONETRANSFER_DEFAULTS");
            info.EnvironmentVariables.Remove("PHONETRANSFER_LICENSE_SERVER");
            info.EnvironmentVariables.Remove("PHONETRANSFER_UPDATE_FEED");
            if (settings != null)
                foreach (KeyValuePair<string, string> setting in settings)
                    info.EnvironmentVariables[setting.Key] = setting.Value;
            process = Process.Start(info);
            process.OutputDataReceived += (sender, e) => {
                if (e.Data == null)
                    lines.CompleteAdding();
                else
                    lines.Add(e.Data);
            };
            process.ErrorDataReceived += (sender, e) => {
                lock (errors)
                    errors.AppendLine(e.Data);
            };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string DataFolder => Path.Combine(home, "PhoneTransfer");

        public string Errors {
            get {
                lock (errors)
                    return errors.ToString();
            }
        }

        /// <summary>A click or an entry: the selector and its arguments.</summary>
        public void Type(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Waits for the next line of what the windows show (kind and values, tab-separated; the
        /// program's own console lines are passed over) and checks it.
        /// </summary>
        public void Expect(params string[] values)
        {
            string line;
            do
                Assert.True(lines.TryTake(out line, 20000), "no output; errors: " + Errors);
            while (line.IndexOf('\t') < 0);
            Assert.Equal(string.Join("\t", values), line);
        }

        /// <summary>Ends the input and waits for the program to quit.</summary>
        public int EndInput()
        {
            process.StandardInput.Close();
            Assert.True(process.WaitForExit(20000), "the program did not quit");
            process.WaitForExit();
            return process.ExitCode;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
            if (Directory.Exists(home))
                Directory.Delete(home, true);
        }
    }
}
