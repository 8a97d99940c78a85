using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Servers;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// The program's start (NUI.Main, the AppKit stand-in, FVI), its menu items and its
    /// registration, run as "mono PhoneTransfer.exe" and clicked at through standard input.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TheStartRunsToTheWeekNumberOfTheUsageDataAndTheProgramQuitsAtTheEndOfInput()
        {
            using (var licenseServer = new LicenseServer())
            using (var run = new ProgramRun(new Dictionary<string, string> { { "PHONETRANSFER_LICENSE_SERVER", licenseServer.Url } })) {
                // The usage data begin with the session and the time of the start (sent each on a
                // worker, so in any order)...
                for (int i = 0; i < 100 && !(licenseServer.Events.Any(e => e.StartsWith("set #19640=")) && licenseServer.Events.Any(e => e.StartsWith("start session="))); i++)
                    Thread.Sleep(100);
                Assert.Contains(licenseServer.Events, e => e.StartsWith("start session="));
                Assert.Contains("set #19640=#19655", licenseServer.Events);
                // ...and the week number is read back from the year and a hidden date suffix: the
                // marker stops the start there, before the connect window is shown.
                Assert.Equal(0, run.EndInput());
                Assert.Contains("System.FormatException", run.Errors);
                Assert.Contains("A.FVI.GetWeekOfYear", run.Errors);
            }
        }

        [Fact]
        public void EachMenuItemDoesWhatItsCodeDoes()
        {
            using (var feed = new UpdateFeedServer("2.0"))
            using (var run = new ProgramRun(new Dictionary<string, string> { { "PHONETRANSFER_UPDATE_FEED", feed.FeedUrl } })) {
                run.Type("clickAboutMenuItem:");
                run.Expect("view", "about", "PhoneTransfer", "1.0");
                run.Expect("window", "About");
                run.Type("clickCheckUpdateMenuItem:");
                run.Expect("alert", "UpdateAvailable", "2.0");
                run.Type("clickFAQMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/faq");
                run.Type("clickOnlineHelpMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/help");
                run.Type("clickFeedbackMenuItem:");
                run.Expect("view", "feedbackFiles", "(" + run.DataFolder + "/PhoneTransfer#20621, " + System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(typeof(StartTests).Assembly.Location))) + "/#20586)");
                run.Expect("view", "feedbackEmail", "");
                run.Expect("window", "FeedbackWindow");
                run.Type("clickLiveChatMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/livechat");
                run.Type("clickReviewMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/review");
                run.Type("clickBecomeTwitterFansMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/social");
                run.Type("clickViewFacebookMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/fans");
                run.Type("clickOrderMenuItem:");
                run.Expect("open", "http://www.example.com/phonetransfer/order");
                run.Type("clickPreferencesMenuItem:");
                run.Type("clickRegisterMenuItem:");
                run.Expect("view", "registrationEntry", "", "");
                run.Expect("window", "RegWnd");
                run.Type("terminate:");
                Assert.Equal(0, run.EndInput());
            }
        }

        [Fact]
        public void ARegistrationIsRefusedAndTheProgramStaysUnregistered()
        {
            using (var licenseServer = new LicenseServer())
            using (var run = new ProgramRun(new Dictionary<string, string> { { "PHONETRANSFER_LICENSE_SERVER", licenseServer.Url } })) {
                run.Type("clickRegisterMenuItem:");
                run.Expect("view", "registrationEntry", "", "");
                run.Expect("window", "RegWnd");
                run.Type("registerWithName:key: someone@example.com 1234-5678-9ABC");
                run.Expect("alert", "RegistrationRefused", LicenseServer.Refusal);
                run.Type("registrationState:");
                run.Expect("view", "registered", "0");
                Assert.Equal(0, run.EndInput());
            }
            using (var run = new ProgramRun()) {
                // With no licence server set, the registration tells that none answered; the
                // update check likewise.
                run.Type("registerWithName:key: someone@example.com 1234-5678-9ABC");
                run.Expect("alert", "RegistrationRefused", "no licence server answered");
                run.Type("clickCheckUpdateMenuItem:");
                run.Expect("alert", "UpdateError", "no update server answered");
                Assert.Equal(0, run.EndInput());
            }
        }
    }
}
