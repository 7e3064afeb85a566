/*
 * Checks the RSS reader and writer. GetRss is given a file URI or an HTTP URL, and its channel
 * fields and items are compared with known values. PublishRss writes to a temporary file that
 * GetRss reads back, so every write test depends on the reader as well.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lanlevia.Insidenet.QuickLink;
using Xunit;

namespace QuickLink.Tests
{
    public class RssTests
    {
        /// <summary>
        /// The sample feed file is expected next to the test assembly; the window tests reuse it.
        /// </summary>
        internal static readonly string SampleFeed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rss.xml");

        /// <summary>
        /// PublishRss takes its target from OutputStream, so that stream must be set before the
        /// call. The using block closes the file before GetRss opens it. The temporary file is
        /// deleted even if reading throws.
        /// </summary>
        private static Rss PublishAndRead(Rss rss)
        {
            string path = Path.GetTempFileName();
            try
            {
                using (rss.OutputStream = File.Create(path))
                {
                    Rss.PublishRss(rss);
                }
                // GetRss takes a URI string, so the local path is turned into a file URI.
                return Rss.GetRss(new Uri(path).AbsoluteUri);
            }
            finally
            {
                File.Delete(path);
            }
        }

        private static void AssertItem(RssItem item, string title, string author, string url, string description, string date)
        {
            // Comparing all five fields as one array puts every mismatch into a single failure
            // message.
            Assert.Equal(new[] { title, author, url, description, date },
                new[] { item.Title, item.Author, item.Url, item.Description, item.PublicationDate });
        }

        [Fact]
        public void GetRssReadsChannelAndItemsInFeedOrder()
        {
            Rss rss = Rss.GetRss(new Uri(SampleFeed).AbsoluteUri);

            Assert.Equal("Sample blog", rss.RssTitle);
            Assert.Equal("http://blog.example/", rss.PublisherUrl);
            Assert.Equal("Notes on the book", rss.Description);
            Assert.Equal(2, rss.Items.Count);
            // Items keep document order, so index 0 is the first item element in the file.
            AssertItem(rss.Items[0], "Errata for chapter 3", "editor", "http://blog.example/archive/2008/05/02/errata.html",
                "Two corrections to the code in chapter 3.", "2008-05-02");
            AssertItem(rss.Items[1], "Sample chapter online", "guest", "http://blog.example/archive/2008/04/09/sample.html",
                "The sample chapter can now be downloaded.", "2008-04-09");
        }

        [Fact]
        public void GetRssLeavesTheElementsThatAnItemOmitsNull()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "<rss version=\"2.0\"><channel><title>T</title><link>http://blog.example/</link>"
                    + "<description>D</description><item><title>One</title></item></channel></rss>");
                // Elements an item leaves out come back as null, not as empty strings.
                AssertItem(Rss.GetRss(new Uri(path).AbsoluteUri).Items[0], "One", null, null, null, null);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void GetRssLeavesItemsNullWhenNothingListens()
        {
            // Binding to port 0 and then stopping yields a port with, most likely, no listener, so
            // the request fails to connect.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            // A failed fetch does not throw out of GetRss; it leaves Items null.
            Assert.Null(Rss.GetRss("http://127.0.0.1:" + port + "/rss.aspx").Items);
        }

        [Fact]
        public void PublishRssWritesChannelAndItemsThatGetRssReadsBack()
        {
            RssItem first = new RssItem { Title = "One", Author = "a", Url = "http://blog.example/1", Description = "first", PublicationDate = "2008-01-01" };
            RssItem second = new RssItem { Title = "Two", Author = "b", Url = "http://blog.example/2", Description = "second", PublicationDate = "2008-01-02" };
            Rss rss = new Rss { RssTitle = "T", PublisherUrl = "http://blog.example/", Description = "D", Copyright = "C", Generator = "G" };
            rss.Items = new List<RssItem> { first, second };

            Rss read = PublishAndRead(rss);

            Assert.Equal(new[] { "T", "http://blog.example/", "D" }, new[] { read.RssTitle, read.PublisherUrl, read.Description });
            Assert.Equal(2, read.Items.Count);
            AssertItem(read.Items[0], "One", "a", "http://blog.example/1", "first", "2008-01-01");
            AssertItem(read.Items[1], "Two", "b", "http://blog.example/2", "second", "2008-01-02");
        }

        [Fact]
        public void PublishRssWritesOneItemPerRowOfItemSource()
        {
            // Columns are named after the item fields and listed in an order unlike AssertItem's;
            // each row should come back as one item, in row order.
            DataTable table = new DataTable();
            foreach (string column in new[] { "Title", "Url", "Description", "PublicationDate", "Author" })
            {
                table.Columns.Add(column);
            }
            table.Rows.Add("One", "http://blog.example/1", "first", "2008-01-01", "a");
            table.Rows.Add("Two", "http://blog.example/2", "second", "2008-01-02", "b");
            DataSet data = new DataSet();
            data.Tables.Add(table);

            // Only ItemSource is set here, not Items, so the items can come from the table rows
            // alone.
            Rss read = PublishAndRead(new Rss { RssTitle = "T", PublisherUrl = "http://blog.example/", Description = "D", ItemSource = data });

            Assert.Equal(2, read.Items.Count);
            AssertItem(read.Items[0], "One", "a", "http://blog.example/1", "first", "2008-01-01");
            AssertItem(read.Items[1], "Two", "b", "http://blog.example/2", "second", "2008-01-02");
        }
    }
}
