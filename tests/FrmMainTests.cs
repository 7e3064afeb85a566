using System.IO;
using System.Net;
using System.Net.Sockets;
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
        /// <summary>Serves the sample feed from the blog stand-in on a free loopback port.</summary>
        private static int StartBlogStub()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            byte[] feed = File.ReadAllBytes(RssTests.SampleFeed);
            new Thread(() => BlogStub.Program.Serve(listener, feed)) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void LoadShowsNewestPostAndExitClosesTheWindow()
        {
            IWebProxy saved = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", StartBlogStub());
            try
            {
                using (frmMain form = new frmMain())
                {
                    form.Show();
                    Assert.Equal("Errata for chapter 3", form.Controls["lnkLanleviaCenter"].Text);
                    Assert.Equal("Two corrections to the code in chapter 3.", form.Controls["txtDesription"].Text);

                    ((Button)form.Controls["btnExit"]).PerformClick();
                    Assert.True(form.IsDisposed);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = saved;
            }
        }
    }
}
