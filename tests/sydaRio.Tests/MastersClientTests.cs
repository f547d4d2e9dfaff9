using System;
using sydaRio.Class.Masters;
using Xunit;

namespace sydaRio.Tests
{
    [Collection("Behind the gate")]
    public class MastersClientTests
    {
        // Past the gate, both request jobs first compare the request number with a hidden
        // threshold: that is as far as their plain code goes. The catch that takes the failure
        // reads a hidden error code too, so the caller gets that one.
        [Fact]
        public void ClientModificationStopsAtItsHiddenRequestThreshold()
        {
            string message = string.Empty;
            var job = new DALDARA_ClientModification();

            var stop = Assert.Throws<NotSupportedException>(() => job.ClientModification(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5,
                101, 9001L, "1204630000000011", "A", StandIn.FiredFrom, ref message));

            Assert.Equal("Hidden number 20728 is not part of this source.", stop.Message);
        }

        [Fact]
        public void ClientModificationAddQueryStopsAtItsHiddenRequestThreshold()
        {
            string message = string.Empty;
            var job = new DALDARA_ClientModification();

            var stop = Assert.Throws<NotSupportedException>(() => job.ClientModificationAddQuery(StandIn.UserName, StandIn.Password, StandIn.DataSource, 5,
                101, "1204630000000011", StandIn.FiredFrom, ref message));

            Assert.Equal("Hidden number 20788 is not part of this source.", stop.Message);
        }
    }
}
