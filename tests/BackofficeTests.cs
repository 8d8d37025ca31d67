/*
 * Checks Backoffice.RemoteConfig twice: once against a port where nothing listens, and once
 * against the HttpListener from BackofficeStub.Program, fed temporary labels.txt and keys.txt
 * files. Each test sets BACKOFFICE_LINK before building a Backoffice. The second test also sets
 * the UI culture to fr-FR, so the lang placeholder comes back as "fr".
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using bo;
using Xunit;

namespace Tests
{
    // BACKOFFICE_LINK is shared by the whole test process, so every test that sets it stays here.
    public class BackofficeTests
    {
        /// <summary>
        /// Port 0 makes the OS choose a free port. Stopping releases the port so the number can be
        /// reused: left idle in one test, taken by HttpListener in the other.
        /// </summary>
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
            // Nothing listens on the freed port, so the request cannot connect.
            Environment.SetEnvironmentVariable("BACKOFFICE_LINK", $"http://127.0.0.1:{FreePort()}/");

            LabelConfig config = new Backoffice("ABC").RemoteConfig();

            Assert.False(config.NeedsRenewal);
            Assert.Equal(1000, config.WillExpireInDays);
            Assert.Equal("", config.PhoneNum);
            Assert.Equal("", config.Buylink);
        }

        [Fact]
        public void RemoteConfigReadsTheStandInsAnswer()
        {
            string data = Directory.CreateTempSubdirectory().FullName;
            // labels.txt gets label id 50 followed by 24 fields. The client must send labelid 50
            // for this line to match. The test expects fields 1–5 and 16–22 to land in the
            // properties listed below, and fields 6–11 and 14 are left unchecked.
            string[] fields = Enumerable.Range(0, 24).Select(i => "f" + i).ToArray();
            fields[0] = "buy?lang={lang}&key={key}";
            fields[12] = "2030-05-01";
            fields[13] = "yes";
            fields[15] = "1";
            File.WriteAllText(Path.Combine(data, "labels.txt"), "50__del__" + String.Join("__del__", fields));
            // The listener replaces field 23 with the key's days left: DATED gives 30, FOREVER
            // gives NOEXPIRE, and a key that is not listed gives "0".
            File.WriteAllText(Path.Combine(data, "keys.txt"),
                $"DATED {DateTime.Today.AddDays(30):yyyy-MM-dd}\nFOREVER NOEXPIRE\n");
            string link = $"http://127.0.0.1:{FreePort()}/";
            Environment.SetEnvironmentVariable("BACKOFFICE_LINK", link);
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            HttpListener standIn = BackofficeStub.Program.Start(link, data);
            try
            {
                LabelConfig dated = new Backoffice("DATED").RemoteConfig();
                Assert.Equal("buy?lang=fr&key=DATED", dated.Buylink);
                Assert.Equal(new[] { "f1", "f2", "f3", "f4", "f5", "f16", "f17", "f18", "f19", "f20", "f21", "f22" },
                    new[] { dated.Aboutus, dated.Support, dated.Linkafterinstall, dated.Linkafteruninstall, dated.Buyrenew,
                        dated.Bannerhometrial, dated.Bannerhomelinktrial, dated.Bannerhomepremium, dated.Bannerhomelinkpremium,
                        dated.Bannerfix, dated.Bannerlinkfix, dated.PhoneNum });
                Assert.Equal(new DateTime(2030, 5, 1), dated.Splashpopuptime);
                Assert.True(dated.ShowSplash);
                Assert.True(dated.ForceUpdate);
                Assert.Equal(30, dated.WillExpireInDays);
                // So 30 days counts as needing renewal, NOEXPIRE reads as 1000 days without
                // renewal, and 0 needs renewal.
                Assert.True(dated.NeedsRenewal);

                LabelConfig forever = new Backoffice("FOREVER").RemoteConfig();
                Assert.Equal(1000, forever.WillExpireInDays);
                Assert.False(forever.NeedsRenewal);

                LabelConfig unlisted = new Backoffice("NOBODY").RemoteConfig();
                Assert.Equal(0, unlisted.WillExpireInDays);
                Assert.True(unlisted.NeedsRenewal);
            }
            finally
            {
                // Stopping makes GetContext throw, which ends the serving thread and frees the
                // port.
                standIn.Stop();
            }
        }
    }
}
