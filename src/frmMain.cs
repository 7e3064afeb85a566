/*
 * Shows a fixed-size window that, on load, downloads an RSS feed through Rss.GetRss and puts the
 * first item's title and description over the default text. That item stays in currentItem so its
 * link label can open the item's URL later. Every link label and button goes through ToLink, which
 * opens only absolute http or https addresses and shows any launch error in a message box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace Lanlevia.Insidenet.QuickLink
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.LinkLabel lnklblUrl;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.LinkLabel lnkLanleviaCenter;
		private System.Windows.Forms.TextBox txtDesription;
		private System.Windows.Forms.Button btnExample;
		private System.Windows.Forms.Button btnSource;
		private System.Windows.Forms.Button btnErrorSupport;
        /// <summary>
        /// Stays the empty item from this initializer, with a null Url, when loading fails or the
        /// feed has no items.
        /// </summary>
        private RssItem currentItem = new RssItem();

		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMain()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		

		#region Windows 窗体设计器生成的代码
		
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void lnklblUrl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            ToLink(this.lnklblUrl.Text);
		}

        /// <summary>
        /// Load runs before the window is first shown, so the blocking download below delays its
        /// appearance until GetRss returns.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // When the download fails, GetRss returns an Rss whose Items is still null, so the
                // Items.Count read below raises the NullReferenceException that the catch handles.
                Rss instance = Rss.GetRss("http://blog.example/rss.aspx");
                // A feed with no items has no post to show, so the form keeps its default text.
                if (instance.Items.Count == 0)
                {
                    return;
                }
                // Items[0] is the newest post only if the feed lists posts newest first.
                currentItem = instance.Items[0];

                //讲rss feed内容设置到控件里
                this.lnkLanleviaCenter.Text = this.currentItem.Title;
                this.txtDesription.Text = this.currentItem.Description;
            }
            catch(NullReferenceException ex)
            {
                // A feed lacking its channel title, link or description also throws
                // NullReferenceException inside GetRss and ends here; malformed XML raises
                // XmlException, which this handler does not catch.
                MessageBox.Show("连接服务期超时，请检查网络连接。");
            }
            
        }

        private void lnkLanleviaCenter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ToLink(this.currentItem.Url);
        }

        private void btnExample_Click(object sender, EventArgs e)
        {
            ToLink("http://blog.example/archive/2008/04/09/insidenet_example.html");
        }

        /// <summary>
        /// The designer wires btnSource to this handler, which opens the source download.
        /// </summary>
        private void btnSource_Click(object sender, EventArgs e)
        {
            ToLink("http://blog.example/Files/InsideDotNet_src.rar");
        }

        private void btnErrorSupport_Click(object sender, EventArgs e)
        {
            ToLink("http://blog.example/archive/2008/04/30/insidenet_errsupport.html");
        }

        /// <summary>
        /// Non-null text that is not an absolute http or https address returns without opening
        /// anything, and an exception from Process.Start is shown in a message box instead of
        /// reaching the caller.
        /// </summary>
        private void ToLink(string uri)
        {
            if (uri != null && !IsWebLink(uri))
            {
                return;
            }

            try
            { 
                Process.Start(uri);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private static bool IsWebLink(string uri)
        {
            Uri link;
            return Uri.TryCreate(uri, UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps);
        }

        private string GetParagraphByTag(string strSrc, string startTag, string endTag)
        {
            return strSrc.Split(startTag.ToCharArray()).ToString().Split(endTag.ToCharArray()).ToString();
        }

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lnklblUrl = new System.Windows.Forms.LinkLabel();
			this.btnExit = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lnkLanleviaCenter = new System.Windows.Forms.LinkLabel();
			this.txtDesription = new System.Windows.Forms.TextBox();
			this.btnExample = new System.Windows.Forms.Button();
			this.btnSource = new System.Windows.Forms.Button();
			this.btnErrorSupport = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(24, 24);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(123, 149);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// lnklblUrl
			// 
			this.lnklblUrl.AutoSize = true;
			this.lnklblUrl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lnklblUrl.Location = new System.Drawing.Point(178, 56);
			this.lnklblUrl.Name = "lnklblUrl";
			this.lnklblUrl.Size = new System.Drawing.Size(192, 20);
			this.lnklblUrl.TabIndex = 1;
			this.lnklblUrl.TabStop = true;
			this.lnklblUrl.Text = "http://book.example";
			this.lnklblUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblUrl_LinkClicked);
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(477, 283);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 2;
			this.btnExit.Text = "退出";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft YaHei", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(177, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(245, 19);
			this.label1.TabIndex = 3;
			this.label1.Text = "欢迎访问《你必须知道的.NET》支持中心";
			// 
			// lnkLanleviaCenter
			// 
			this.lnkLanleviaCenter.AutoSize = true;
			this.lnkLanleviaCenter.Location = new System.Drawing.Point(178, 92);
			this.lnkLanleviaCenter.Name = "lnkLanleviaCenter";
			this.lnkLanleviaCenter.Size = new System.Drawing.Size(112, 13);
			this.lnkLanleviaCenter.TabIndex = 4;
			this.lnkLanleviaCenter.TabStop = true;
			this.lnkLanleviaCenter.Text = "Anytao数据访问中心";
			this.lnkLanleviaCenter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLanleviaCenter_LinkClicked);
			// 
			// txtDesription
			// 
			this.txtDesription.Location = new System.Drawing.Point(181, 119);
			this.txtDesription.Multiline = true;
			this.txtDesription.Name = "txtDesription";
			this.txtDesription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDesription.Size = new System.Drawing.Size(371, 143);
			this.txtDesription.TabIndex = 5;
			this.txtDesription.Text = "服务期连接超时，请检查网络情况。";
			// 
			// btnExample
			// 
			this.btnExample.Location = new System.Drawing.Point(24, 182);
			this.btnExample.Name = "btnExample";
			this.btnExample.Size = new System.Drawing.Size(123, 23);
			this.btnExample.TabIndex = 6;
			this.btnExample.Text = "样章下载";
			this.btnExample.UseVisualStyleBackColor = true;
			this.btnExample.Click += new System.EventHandler(this.btnExample_Click);
			// 
			// btnSource
			// 
			this.btnSource.Location = new System.Drawing.Point(24, 211);
			this.btnSource.Name = "btnSource";
			this.btnSource.Size = new System.Drawing.Size(123, 23);
			this.btnSource.TabIndex = 7;
			this.btnSource.Text = "源代码下载";
			this.btnSource.UseVisualStyleBackColor = true;
			this.btnSource.Click += new System.EventHandler(this.btnSource_Click);
			// 
			// btnErrorSupport
			// 
			this.btnErrorSupport.Location = new System.Drawing.Point(24, 240);
			this.btnErrorSupport.Name = "btnErrorSupport";
			this.btnErrorSupport.Size = new System.Drawing.Size(123, 23);
			this.btnErrorSupport.TabIndex = 8;
			this.btnErrorSupport.Text = "勘误支持";
			this.btnErrorSupport.UseVisualStyleBackColor = true;
			this.btnErrorSupport.Click += new System.EventHandler(this.btnErrorSupport_Click);
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(573, 318);
			this.Controls.Add(this.btnErrorSupport);
			this.Controls.Add(this.btnSource);
			this.Controls.Add(this.btnExample);
			this.Controls.Add(this.txtDesription);
			this.Controls.Add(this.lnkLanleviaCenter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.lnklblUrl);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "欢迎访问www.book.example";
			this.Load += new System.EventHandler(this.frmMain_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
