using System;
using System.Net;
using System.Net.Sockets;
using bo;
using Xunit;

namespace Tests
{
    // BACKOFFICE_LINK is shared by the whole test process, so every test that sets it stays here.
    public class BackofficeTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void UnreachableServiceFallsBackToDefaults()
        {
            Environment.SetEnvironmentVariable("BACKOFFICE_LINK", $"http://127.0.0.1:{FreePort()}/");

            LabelConfig config = new Backoffice("ABC").RemoteConfig();

            Assert.False(config.NeedsRenewal);
            Assert.Equal(1000, config.WillExpireInDays);
            Assert.Equal("", config.PhoneNum);
            Assert.Equal("", config.Buylink);
        }
    }
}
