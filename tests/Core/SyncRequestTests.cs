using System;
using A;
using Xunit;

namespace Tests.Core
{
    /// <summary>002_A's NXK: how a request of each kind is answered.</summary>
    public class SyncRequestTests
    {
        private sealed class Source : NXK
        {
            public int Loads;

            protected override bool CP(RLK operation, object state)
            {
                this.Loads++;
                return true;
            }

            protected override bool BP(RLK operation, object state)
            {
                return true;
            }
        }

        [Fact]
        public void ALoadIsRunOnceThenAnsweredAtOnceAndAnUnknownKindIsRefused()
        {
            var source = new Source();
            Assert.True(source.BB(ZMH.J, null, null).FE());
            Assert.True(source.BB(ZMH.J, null, null).FE());
            Assert.Equal(1, source.Loads);
            var error = Assert.Throws<ArgumentOutOfRangeException>(() => source.BB(ZMH.Check, null, null));
            Assert.Equal("#1", error.ParamName);
        }
    }
}
