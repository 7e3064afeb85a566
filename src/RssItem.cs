/*
 * Holds one feed entry as five plain strings with no checks; Rss builds these from DataSet rows or
 * downloaded item elements and writes them back out as item children.
 */
namespace Lanlevia.Insidenet.QuickLink
{
	public class RssItem
	{

		#region Properties

		/// <summary>
		/// item的标题
		/// </summary>
		public string Title
		{
			set { title = value; }
			get { return title; }
		}

		/// <summary>
		/// item对应的Url
		/// </summary>
		public string Url
		{
			set { url = value; }
			get { return url; }
		}

		/// <summary>
		/// item的描述，摘要内容或者第一段
		/// </summary>
		public string Description
		{
			set { description = value; }
			get { return description; }
		}

		/// <summary>
		/// 该item的发布时间
		/// </summary>
		/// <remarks>
		/// \d{4}-\d{2}-\d{2}
		/// </remarks>
		public string PublicationDate
		{
			// Kept as raw text and never parsed, so nothing enforces the date pattern in the
			// remark; GetRss stores whatever the feed's pubDate element holds.
			set { pubdate = value; }
			get { return pubdate; }
		}

		/// <summary>
		/// item对应的作者，可以作为分类
		/// </summary>
		public string Author
		{
			set { author = value; }
			get { return author; }
		}


		#endregion Properties

		private string title;
		private string url;
		private string description;
		private string pubdate;
		private string author;
	}
}
