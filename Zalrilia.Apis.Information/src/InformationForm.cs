/*
 * A browser window that hosts a WebContent control, passes through its navigation state and
 * history commands, and mirrors the page title into the form caption. It re-raises the control's
 * Navigated event with the form as sender. On F10 and F11 pages it turns letter and digit keys
 * into a security lookup, and passes the chosen stock to WebSiteKeyPressArg handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.Information
{
	public class InformationForm : Form , IWebNavigate
	{
		/// <summary>
		/// Keys into the inherited Events list, one per custom event, so a handler is stored only
		/// when something subscribes.
		/// </summary>
		private static object siteKeyPress = new object();
		private static object functionExcute = new object();

		private System.ComponentModel.IContainer components = null;
		private WebContent webBrowser;

		/// <summary>
		/// Tag name compared case-insensitively against the focused element, so typing in page
		/// input fields passes straight through.
		/// </summary>
		private string HtmlTag = "input";

		public event EventHandler<WebSiteKeyPress> WebSiteKeyPressArg
		{
			add { Events.AddHandler(siteKeyPress, value); }
			remove { Events.RemoveHandler(siteKeyPress, value); }
		}

		public InformationForm()
		{
			InitializeComponent();
			// Must follow InitializeComponent, which creates webBrowser.
			webBrowser.isSendKey = true;
		}

		private Zalrilia.Apis.Data.WebSiteType m_currentSiteType;

		/// <summary>
		/// Set by InfoManager for F10 and F11 pages; webBrowser_KeyPress chooses its lookup filter
		/// from this value.
		/// </summary>
		public Zalrilia.Apis.Data.WebSiteType CurrentSiteType
		{
			get { return m_currentSiteType; }
			set { m_currentSiteType = value; }
		}	
		[Category("Data")]
		[Description("获取或设置当前文档的 URL。")]
		public Uri Url
		{
			get
			{ return webBrowser.Url; }
			set
			{ webBrowser.Url = value; }
		}
		private static object navigated = new object();
		public event EventHandler Navigated
		{
			add { Events.AddHandler(navigated, value); }
			remove { Events.RemoveHandler(navigated, value); }
		}
		[Description("获取一个值，该值指示导航历史记录中的上一页是否可用，如果可用，NewsBrowser.GoBack() 方法才能成功。")]
		[Category("Data")]
		public bool CanGoBack
		{
			get
			{ return webBrowser.CanGoBack; }
		}
		[Description("获取一个值，该值指示导航历史记录中的下一页是否可用，如果可用，NewsBrowser.GoForward() 方法才能成功。")]
		[Category("Data")]
		public bool CanGoForward
		{
			get
			{ return webBrowser.CanGoForward; }
		}

		public bool GoBack()
		{
			return webBrowser.GoBack();
		}

		public bool GoForward()
		{
			return webBrowser.GoForward();
		}

		public void RefreshNavigate()
		{
			webBrowser.RefreshNavigate();
		}

		private void webBrowser_TextChanged(object sender, EventArgs e)
		{
			if (webBrowser.Text != null)
			{
				// Long titles are cut to 15 characters plus "...": a 20-character title becomes 18
				// characters, while a title of exactly 15 characters is kept whole.
				if (webBrowser.Text.Length > 15)
				{
					string txt = webBrowser.Text.Substring(0, 15);
					Text = txt + "...";
				}
				else
				{
					Text=webBrowser.Text;
				}
			}
		}

		private void webBrowser_Navigated(object sender, EventArgs e)
		{
			// Re-raises the control's navigation with this form as sender, but only when a handler
			// is subscribed.
			if (Events[navigated] != null)
			{
				(Events[navigated] as EventHandler).DynamicInvoke(this, EventArgs.Empty);
			}
		}

		private void InformationForm_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void webBrowser_KeyPress(object sender, KeyPressEventArgs e)
		{
			/// 当按键的主体是<input>标签时直接返回，不做任何处理，
			if (webBrowser.Document != null && webBrowser.Document.ActiveElement.TagName.ToUpper().Equals(HtmlTag.ToUpper()))
			{
				return;
			}
			// Only letters and digits open the lookup dialog, and the key event is passed to the
			// dialog.
			if (char.IsLetterOrDigit(e.KeyChar))
			{
				switch (CurrentSiteType)
				{
					case WebSiteType.ASharesF10:
						KeysWizardResult srcF10 = KeysWizard.ShowDialog(this, e, KeysWizardFilters.SecurityType, "(Value=18 Or Value=17) And Value3=1");
						if (srcF10.HasResult && srcF10.Type == KeysWizardFilters.Quote)
						{
							QuoteGoods quote = QuoteCategoryManager.FindGoods(srcF10.Value, srcF10.Value2);
							// The event fires and the key is marked handled only when the lookup
							// yields a stock and a handler is subscribed; otherwise the key
							// reaches the page.
							if (quote != null && quote.Sort == GoodsType.Stock && Events[siteKeyPress] != null)
							{
								(Events[siteKeyPress] as EventHandler<WebSiteKeyPress>).DynamicInvoke(this, new WebSiteKeyPress(WebSiteType.ASharesF10,quote));
								e.Handled = true;
							}
						}
						break;
					case WebSiteType.HSharesF10:
						KeysWizardResult src = KeysWizard.ShowDialog(this, e, KeysWizardFilters.SecurityType, "Value=81 And Value3 in(10,11)");
						if (src.HasResult && src.Type == KeysWizardFilters.Quote)
						{
							QuoteGoods quote = QuoteCategoryManager.FindGoods(src.Value, src.Value2);
							// The H-share pages accept a quote only when its exchange code is
							// "81", the same value used in the filter above.
							if (quote != null && quote.ExchangeCode.Equals("81") && Events[siteKeyPress] != null)
							{
								(Events[siteKeyPress] as EventHandler<WebSiteKeyPress>).DynamicInvoke(this, new WebSiteKeyPress(WebSiteType.HSharesF10, quote));
								e.Handled = true;
							}
						}
						break;
					case WebSiteType.HSharesF11:
						KeysWizardResult srcF11 = KeysWizard.ShowDialog(this, e, KeysWizardFilters.SecurityType, "Value=81 And Value3 in(10,11)");
						if (srcF11.HasResult && srcF11.Type == KeysWizardFilters.Quote)
						{
							QuoteGoods quote = QuoteCategoryManager.FindGoods(srcF11.Value, srcF11.Value2);
							if (quote != null && quote.ExchangeCode.Equals("81") && Events[siteKeyPress] != null)
							{
								(Events[siteKeyPress] as EventHandler<WebSiteKeyPress>).DynamicInvoke(this, new WebSiteKeyPress(WebSiteType.HSharesF11, quote));
								e.Handled = true;
							}
						}
						break;
					// Forecast pages take no key action.
					case WebSiteType.ASharesForecast:
						break;
					case WebSiteType.HSharesForecast:
						break;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docks the browser to fill the form, starts it on about:blank until a caller sets Url,
		/// and wires the three browser events handled above.
		/// </summary>
		private void InitializeComponent()
		{
			this.webBrowser = new WebContent();
			this.SuspendLayout();
			// 
			// webBrowser
			// 
			this.webBrowser.Dock = DockStyle.Fill;
			this.webBrowser.Location = new Point(0, 0);
			this.webBrowser.Name = "webBrowser";
			this.webBrowser.Size = new Size(547, 349);
			this.webBrowser.TabIndex = 0;
			this.webBrowser.Url = new Uri("about:blank", UriKind.Absolute);
			this.webBrowser.TextChanged += new EventHandler(this.webBrowser_TextChanged);
			this.webBrowser.Navigated += new EventHandler(this.webBrowser_Navigated);
			this.webBrowser.KeyPress += new KeyPressEventHandler(this.webBrowser_KeyPress);
			// 
			// InformationForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Black;
			this.ClientSize = new Size(547, 349);
			this.Controls.Add(this.webBrowser);
			this.KeyPreview = true;
			this.Name = "InformationForm";
			this.ShowIcon = false;
			this.Text = "InfomationForm";
			this.KeyPress += new KeyPressEventHandler(this.InformationForm_KeyPress);
			this.ResumeLayout(false);
		}
	}
}
