using System;
using System.IO;
using A;
using Xunit;

namespace Tests.LibraryDatabase
{
    /// <summary>The byte order, tag and date rules the library's records rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void NumbersFollowTheByteOrderInArraysAndStreams()
        {
            byte[] data = new byte[8];
            ITG.I(data, 0, 0x01020304, GTG.I);
            ITG.I(data, 4, 0x01020304, GTG.Z);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 4, 3, 2, 1 }, data);
            Assert.Equal(0x01020304, HTG.ef(data, 0, GTG.I));
            Assert.Equal(0x01020304, HTG.ef(data, 4, GTG.Z));
            ITG.I(data, 0, 0x0102030405060708UL, GTG.I);
            Assert.Equal(0x0807060504030201UL, HTG.ek(data, 0, GTG.Z));
            ITG.I(data, 0, (short) -2, GTG.I);
            Assert.Equal((short) -2, HTG.ee(data, 0, GTG.I));
            Assert.Equal((ushort) 0xFEFF, HTG.ei(data, 0, GTG.Z));

            var stream = new MemoryStream();
            new ITG(stream, GTG.I).Write(0x01020304);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, stream.ToArray());
            stream.Position = 0;
            Assert.Equal(0x01020304u, new HTG(stream, GTG.I).ReadUInt32());
        }

        [Fact]
        public void TagsRoundTripInEitherByteOrder()
        {
            Assert.Equal(0x72706D69, OVG.I(new byte[] { (byte) 'i', (byte) 'm', (byte) 'p', (byte) 'r' }, 0));
            foreach (GTG order in new[] { GTG.I, GTG.Z })
            {
                var stream = new MemoryStream();
                OVG.I(new ITG(stream, order), "impr");
                Assert.Equal(order == GTG.Z ? "impr" : "rpmi", System.Text.Encoding.ASCII.GetString(stream.ToArray()));
                stream.Position = 0;
                Assert.Equal("impr", OVG.I(new HTG(stream, order)));
            }
        }

        [Fact]
        public void DatesUseTheirEpochs()
        {
            byte[] data = new byte[4];
            DateTime day = new DateTime(1904, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            RecordHelper.WriteUtcDate(data, 0, day, GTG.I);
            Assert.Equal(86400u, HTG.ej(data, 0, GTG.I));
            Assert.Equal(day, RecordHelper.ReadUtcDate(data, 0, GTG.I));
            DateTime local = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Local);
            RecordHelper.WriteLocalDate(data, 0, local, GTG.Z);
            Assert.Equal(local, RecordHelper.ReadLocalDate(data, 0, GTG.Z));
            RecordHelper.WriteLocalDate(data, 0, DateTime.MinValue, GTG.Z);
            Assert.Equal(DateTime.MinValue, RecordHelper.ReadLocalDate(data, 0, GTG.Z));
            Assert.Equal(new DateTime(2017, 7, 14, 2, 40, 0), OVG.I(1500000000L));
            Assert.Equal(new DateTime(2001, 1, 2, 8, 0, 0), OVG.I(86400L));
        }
    }
}
