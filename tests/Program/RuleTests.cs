using System;
using System.IO;
using System.Text;
using A;
using Xunit;

namespace Tests.Program
{
    /// <summary>The rules the program's start rests on.</summary>
    [Collection(DeviceTests.Collection)]
    public class RuleTests : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "pt-config-" + Guid.NewGuid().ToString("N"), "PhoneTransfer.ini");

        public void Dispose()
        {
            if (Directory.Exists(Path.GetDirectoryName(file)))
                Directory.Delete(Path.GetDirectoryName(file), true);
        }

        [Fact]
        public void TheStringTableGivesTheMarkerOfEachOffsetUnderBothItsNames()
        {
            Assert.Equal("#19154", KVI.I(19154));
            Assert.Equal("#367", global::PhoneTransfer.Strings.Get(367));
        }

        [Fact]
        public void TheConfigKeepsItsSettingsInItsFileAndTheFirstStartTimeOnlyWhileItIsTheFirstLaunch()
        {
            var config = new VUI(file, UFE.PhoneTransfer, 1125, KVI.I(18646), KVI.I(20802));
            Assert.Equal(1, config.Settings.RunTimeCount);
            Assert.True(config.Settings.MaskShown);
            Assert.Equal(string.Empty, config.Settings.CloseOption);
            Assert.Equal(new DateTime(1971, 1, 1), config.RestoreInfo.RestoreiTunesDate);
            Assert.False(File.Exists(file));

            config.Settings.RunTimeCount = 5;
            config.Settings.CloseOption = "quit";
            config.Settings.MaskShown = false;
            config.Settings.FirstStartTime = new DateTime(2020, 3, 5, 14, 7, 9);
            config.AskInfo.AddDeviceInfo("iPhone9,1", "14E304");

            var again = new VUI(file);
            Assert.Equal(5, again.Settings.RunTimeCount);
            Assert.Equal("quit", again.Settings.CloseOption);
            Assert.False(again.Settings.MaskShown);
            Assert.Equal(new DateTime(2020, 3, 5, 14, 7, 9), again.Settings.FirstStartTime);
            Assert.True(again.AskInfo.CheckDeviceInfoExits("14E304", "iPhone9,1"));
            Assert.False(again.AskInfo.CheckDeviceInfoExits("iPhone9,1", "15A372"));

            again.Settings.IsFirstLaunch = false;
            again.Settings.FirstStartTime = DateTime.Now;
            Assert.Equal(new DateTime(2020, 3, 5, 14, 7, 9), new VUI(file).Settings.FirstStartTime);
        }

        [Fact]
        public void TheDeviceTallyIsKeptInTheConfigAsBase64OfBigEndianUtf16()
        {
            VUI.I = new VUI(file);
            Assert.Equal(string.Empty, KUI.Z());
            KUI.I("A:2|B:1|");
            Assert.Contains("deviceinfodata=" + Convert.ToBase64String(Encoding.BigEndianUnicode.GetBytes("A:2|B:1|")), File.ReadAllText(file));
            VUI.I = new VUI(file);
            Assert.Equal("A:2|B:1|", KUI.Z());
        }
    }
}
