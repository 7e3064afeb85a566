using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;
using System.Data;
using System.Net.NetworkInformation;

namespace Lanlevia.Insidenet.QuickLink
{
    class RssUtility
    {
        


    }

    public class Rss
    {
        #region Properties

        /// <summary>
        /// used to set the output stream such as memory stream, file stream
        /// </summary>
        public Stream OutputStream
        {
            set { outputStream = value; }
            get { return outputStream; }
        }

        /// <summary>
        /// the title of the rss
        /// </summary>
        public string RssTitle
        {
            set { rssTitle = value; }
            get { return rssTitle; }
        }

        /// <summary>
        /// the publisher url
        /// </summary>
        public string PublisherUrl
        {
            set { publisherUrl = value; }
            get { return publisherUrl; }
        }

        /// <summary>
        /// the description of the today's rss content
        /// </summary>
        public string Description
        {
            set { description = value; }
            get { return description; }
        }

        /// <summary>
        /// the copyright info of the rss feed
        /// </summary>
        public string Copyright
        {
            set { copyright = value; }
            get { return copyright; }
        }

        /// <summary>
        /// the continuous publis
        /// </summary>
        public string Generator
        {
            set { generator = value; }
            get { return generator; }
        }

        /// <summary>
        /// used to set the data sources
        /// </summary>
        public DataSet ItemSource
        {
            set { itemSource = value; GetItemsFromDataSet(); }
            get { return itemSource; }
        }

        /// <summary>
        /// the items the rss contains
        /// </summary>
        public List<RssItem> Items
        {
            get { return items; }
            set { items = value; }
        }

         private Stream outputStream;
        private string rssTitle;
        private string publisherUrl;
        private string description;
        private string copyright;
        private string generator;
        private DataSet itemSource;
        private List<RssItem> items;

        #endregion Properties

        #region Methods

        /// <summary>
        /// get items from dataset
        /// </summary>
        private void GetItemsFromDataSet()
        {
            // The method reads only the first table. A DataSet with no tables throws
            // IndexOutOfRangeException here.
            this.Items = new List<RssItem>();
            foreach (DataRow dr in this.ItemSource.Tables[0].Rows)
            {
                RssItem ri = new RssItem();
                ri.Title = dr["Title"].ToString();
                ri.Url = dr["Url"].ToString();
                ri.Description = dr["Description"].ToString();
                ri.PublicationDate = dr["PublicationDate"].ToString();
                ri.Author = dr["Author"].ToString();

                this.Items.Add(ri);
            }
        }



        /// <summary>
        /// publish the rss
        /// </summary>
        /// <remarks>
        /// <rss version="2.0">
        ///<channel>
        ///	<title></title>
        ///	<link></link>
        ///	<description></description>
        ///	<copyright></copyright>
        ///	<generator></generator>
        ///	<!-- 
        ///		内容列表
        ///	-->
        ///	<item>
        ///		<author></author>
        ///		<title></title>
        ///		<link></link>
        ///		<description></description>
        ///		<pubDate></pubDate>
        ///	</item>
        /// </channel>
        ///</rss>
        /// </remarks>
        /// <param name="rss"></param>
        /// <returns></returns>
        public static void PublishRss(Rss rss)
        {
            // The writer is neither closed nor disposed, so the caller keeps ownership of
            // OutputStream and must close it after the call.
            XmlTextWriter xmlWriter = new XmlTextWriter(rss.OutputStream, Encoding.UTF8);

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("rss");
            xmlWriter.WriteAttributeString("version", "2.0");

            xmlWriter.WriteStartElement("channel");

            xmlWriter.WriteElementString("title", rss.RssTitle);

            xmlWriter.WriteElementString("link", rss.PublisherUrl);

            xmlWriter.WriteElementString("description", rss.Description);

            xmlWriter.WriteElementString("copyright", rss.Copyright);

            xmlWriter.WriteElementString("generator", rss.Generator);

            // Items must be set before publishing. A null list throws here, after the channel
            // header has already been written to the stream.
            foreach (RssItem ri in rss.Items)
            {
                xmlWriter.WriteStartElement("item");

                xmlWriter.WriteElementString("author", ri.Author);
                xmlWriter.WriteElementString("title", ri.Title);
                xmlWriter.WriteElementString("link", ri.Url);
                xmlWriter.WriteElementString("description", ri.Description);
                xmlWriter.WriteElementString("pubDate", ri.PublicationDate);

                xmlWriter.WriteEndElement();
            }

            // The two end calls close channel and then rss, in the reverse order of their start
            // calls.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            // Flush pushes buffered output to the stream. WriteEndDocument is never called, so the
            // stream contains only what the explicit end calls produced.
            xmlWriter.Flush();
        }

		/// <summary>
		/// 检索指定Uri的Rss Feed ，并将其以Rss实例的形式返回
		/// </summary>
		/// <param name="rssUri"></param>
		/// <returns></returns>
		public static Rss GetRss(string rssUri)
		{
			Rss r = new Rss();


			using (WebClient web = new WebClient())
			{


				try
				{
					// The whole response is buffered in memory before parsing, so the feed is read
					// in one block rather than streamed.
					using (MemoryStream temp = new MemoryStream(web.DownloadData(rssUri)))
					{
						XmlDocument doc = new XmlDocument();
						// A null resolver keeps the loader from fetching external DTDs or entities
						// named inside the downloaded feed.
						doc.XmlResolver = null;
						doc.Load(temp);
						// SelectSingleNode returns null when an element is missing, so a channel
						// without title, link or description throws NullReferenceException. That
						// exception is not caught in this method.
						r.RssTitle = doc.SelectSingleNode("rss/channel/title").InnerText;
						r.PublisherUrl = doc.SelectSingleNode("rss/channel/link").InnerText;
						r.Description = doc.SelectSingleNode("rss/channel/description").InnerText;
						r.Items = new List<RssItem>();
						foreach (XmlNode node in doc.SelectNodes("rss/channel/item"))
						{
							RssItem item = new RssItem();
							// Every child element of an item is optional in RSS 2.0, so a missing
							// one leaves its property null instead of ending the whole load.
							item.Title = node.SelectSingleNode("title")?.InnerText;
							item.Author = node.SelectSingleNode("author")?.InnerText;
							item.Url = node.SelectSingleNode("link")?.InnerText;
							item.Description = node.SelectSingleNode("description")?.InnerText;
							item.PublicationDate = node.SelectSingleNode("pubDate")?.InnerText;

							r.Items.Add(item);
						}

						
					}
				}
				catch (WebException ex)
				{
					Console.WriteLine("Can't connect to remote server of Lanlevia's Data Center.");
				}
			}

			return r;
		}

        #endregion Methods

    }
}
