using A;
using Xunit;

namespace Tests.Program
{
    /// <summary>The rules the program's start rests on.</summary>
    public class RuleTests
    {
        [Fact]
        public void TheStringTableGivesTheMarkerOfEachOffsetUnderBothItsNames()
        {
            Assert.Equal("#19154", KVI.I(19154));
            Assert.Equal("#367", global::PhoneTransfer.Strings.Get(367));
        }
    }
}
