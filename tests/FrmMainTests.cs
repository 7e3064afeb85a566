/*
 * Drives the main window end to end. Each test starts a loopback HTTP server that answers every
 * request with a given feed. It points the default web proxy at that server, shows the window, and
 * checks the controls the window filled from the feed.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Lanlevia.Insidenet.QuickLink;
using Xunit;

// Tests that set WebRequest.DefaultWebProxy must not run beside the closed-port test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuickLink.Tests
{
    public class FrmMainTests
    {
        /// <summary>Shows the window with its feed served by the blog stand-in on a free loopback port.</summary>
        private static frmMain ShowWithFeed(byte[] feed)
        {
            // Port 0 makes the system pick a free port, and the chosen port is read back from
            // LocalEndpoint after Start.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread keeps the endless accept loop from holding the test process
            // open.
            new Thread(() => BlogStub.Program.Serve(listener, feed)) { IsBackground = true }.Start();
            IWebProxy saved = WebRequest.DefaultWebProxy;
            // Only the host and port of the proxy matter, because the server answers any request
            // path with the same feed.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            try
            {
                frmMain form = new frmMain();
                form.Show();
                return form;
            }
            finally
            {
                // The proxy is restored in finally, so it applies only while the constructor and
                // Show run; the assertions rely on the feed having been read by then.
                WebRequest.DefaultWebProxy = saved;
            }
        }

        [Fact]
        public void LoadShowsNewestPostAndExitClosesTheWindow()
        {
            using (frmMain form = ShowWithFeed(File.ReadAllBytes(RssTests.SampleFeed)))
            {
                // The link carries the first item's title and the text box its description; in the
                // sample feed that first item is also the newest.
                Assert.Equal("Errata for chapter 3", form.Controls["lnkLanleviaCenter"].Text);
                Assert.Equal("Two corrections to the code in chapter 3.", form.Controls["txtDesription"].Text);

                ((Button)form.Controls["btnExit"]).PerformClick();
                // Clicking exit must dispose the form; the using block then disposes it again,
                // which a disposed form tolerates.
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void LoadKeepsTheDefaultTextWhenTheFeedHasNoItems()
        {
            // The channel has no item elements at all.
            byte[] feed = Encoding.UTF8.GetBytes("<rss version=\"2.0\"><channel><title>T</title><link>http://blog.example/</link><description>D</description></channel></rss>");
            using (frmMain form = ShowWithFeed(feed))
            {
                // With no items, the link text keeps the value it had before the feed was read.
                Assert.Equal("Anytao数据访问中心", form.Controls["lnkLanleviaCenter"].Text);
            }
        }
    }
}
