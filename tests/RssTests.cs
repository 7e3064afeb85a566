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
        internal static readonly string SampleFeed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "rss.xml");

        private static void AssertItem(RssItem item, string title, string author, string url, string description, string date)
        {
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
            AssertItem(rss.Items[0], "Errata for chapter 3", "editor", "http://blog.example/archive/2008/05/02/errata.html",
                "Two corrections to the code in chapter 3.", "2008-05-02");
            AssertItem(rss.Items[1], "Sample chapter online", "guest", "http://blog.example/archive/2008/04/09/sample.html",
                "The sample chapter can now be downloaded.", "2008-04-09");
        }

        [Fact]
        public void GetRssLeavesItemsNullWhenNothingListens()
        {
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();

            Assert.Null(Rss.GetRss("http://127.0.0.1:" + port + "/rss.aspx").Items);
        }
    }
}
