/*
 * Opens the information browser windows, keeping one cached window per page kind and reusing it
 * until it is disposed. The public Open methods are the entry points. OpenSubSite(WebSiteType,
 * string) builds an address from a configured root and a relative path and stores it in the shared
 * static url field. It then reads the matching property, whose Init method creates or reuses the
 * form and points it at that address. Help, today-read and first-page windows compute their own
 * addresses instead of reading url, while OpenWebSite always makes a new, uncached form.
 */
using System;
using System.Windows.Forms;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Information.Properties;

namespace Zalrilia.Apis.Information
{
	public static class InfoManager
	{
		/// <summary>
		/// Shared between OpenSubSite and the url-taking properties: OpenSubSite writes it just
		/// before reading a property, so reading such a property directly reuses whatever address
		/// was last stored, or null before the first call.
		/// </summary>
		private static Uri url;
		
		/// <summary>
		/// One cached instance per page kind; each Init method replaces its field with a new form
		/// when it is null or disposed, because a disposed form cannot be shown again.
		/// </summary>
		private static SystemFristPageFrom m_NagetivePage;
		private static InformationForm m_HelpPage;
		private static InformationForm m_FinanceNew;
		private static InformationForm m_ASharesChannel;
		private static InformationForm m_HSharesChannel;
		private static InformationForm m_GoldChannel;
		private static InformationForm m_ForeignExchangeChannel;
		private static InformationForm m_FuturesChannel;
		private static InformationForm m_ASharesDataCenter;
		private static InformationForm m_ASharesF10;
		private static InformationForm m_ASharesForecast;
		private static InformationForm m_HSharesDataCenter;
		private static InformationForm m_HSharesF10;
		private static InformationForm m_HSharesF11;
		private static InformationForm m_HSharesForecast;
		private static InformationForm m_MainIndexBrower;
		private static InformationForm m_PublicityCalendar;
		private static InformationForm m_OtherNews;
		private static MultilateralIndexForm m_MultilateraIndex;
		private static MultilateralIndexForm m_SigleIndex;
		private static InformationForm m_NewColligate;
		private static InformationForm m_TodayRead;

		/// <summary>
		/// Every getter runs its Init method, so each read may build a form and, for most pages,
		/// navigates it again.
		/// </summary>
		internal static SystemFristPageFrom NagetivePage
		{
			get { return InitNagetivePage(); }
		}


		public static InformationForm HelpPage
		{
			get { return InitHelpPage(); }
		}

		internal static InformationForm FinanceNew
		{
			get { return InitFinanceNewPage(url); }
		}

		internal static InformationForm ASharesChannel
		{
			get { return InitASharesChannelPage(url); }
		}

		internal static InformationForm HSharesChannel
		{
			get { return InitHSharesChannelPage(url); }
		}

		internal static InformationForm GoldChannel
		{
			get { return InitGoldChannelPage(url); }
		}

		internal static InformationForm ForeignExchangeChannel
		{
			get { return InitForeignExchangeChannelPage(url); }
		}

		internal static InformationForm FuturesChannel
		{
			get { return InitFuturesChannelPage(url); }
		}

		internal static InformationForm ASharesDataCenter
		{
			get { return InitASharesDataCenterPage(url); }
		}

		internal static InformationForm ASharesF10
		{
			get { return InitASharesF10Page(url); }
		}

		internal static InformationForm ASharesForecast
		{
			get { return InitASharesForecastPage(url); }
		}

		internal static InformationForm HSharesDataCenter
		{
			get { return InitHSharesDataCenterPage(url); }
		}

		internal static InformationForm HSharesF10
		{
			get { return InitHSharesF10Page(url); }
		}

		internal static InformationForm HSharesF11
		{
			get { return InitHSharesF11Page(url); }
		}

		internal static InformationForm HSharesForecast
		{
			get { return InitHSharesForecastPage(url); }
		}

		internal static InformationForm MainIndexBrower
		{
			get { return InitMainIndexBrower(url); }
		}

		internal static InformationForm PublicityCalendar
		{
			get { return InitPublicityCalendar(url); }
		}

		internal static InformationForm OtherNews
		{
			get { return InitOtherNews(url); }
		}

		/// <summary>
		/// Both index properties rebuild their form only after disposal; unlike the page
		/// properties, they set nothing on reuse.
		/// </summary>
		internal static MultilateralIndexForm MultilateraIndex
		{
			get { return InitMultilateraIndex(); }
		}

		internal static MultilateralIndexForm SigleIndex
		{
			get { return InitSigleIndex(); }
		}

		internal static InformationForm NewColligate
		{
			get { return InitNewColligate(url); }
		}


		internal static InformationForm TodayRead
		{
			get { return InitTodayRead(); }
		}



		/// <summary>
		/// Pattern shared by the channel, data-center, forecast, calendar and similar Init methods:
		/// build and caption the form only when needed, but assign Url on every call, so a reused
		/// window navigates to the new address.
		/// </summary>
		private static InformationForm InitFinanceNewPage(Uri url)
		{
			if (m_FinanceNew == null || m_FinanceNew.IsDisposed)
			{
				m_FinanceNew = new InformationForm();
				m_FinanceNew.Text = Resources.InformationFormTextNormal;
			}
			m_FinanceNew.Url = url;
			return m_FinanceNew;
		}

		private static InformationForm InitASharesChannelPage(Uri url)
		{
			if (m_ASharesChannel == null || m_ASharesChannel.IsDisposed)
			{
				m_ASharesChannel = new InformationForm();
				m_ASharesChannel.Text = Resources.InformationFormTextNormal;
			}
			m_ASharesChannel.Url = url;
			return m_ASharesChannel;
		}

		private static InformationForm InitHSharesChannelPage(Uri url)
		{
			if (m_HSharesChannel == null || m_HSharesChannel.IsDisposed)
			{
				m_HSharesChannel = new InformationForm();
				m_HSharesChannel.Text = Resources.InformationFormTextNormal;
			}
			m_HSharesChannel.Url = url;
			return m_HSharesChannel;
		}

		private static InformationForm InitGoldChannelPage(Uri url)
		{
			if (m_GoldChannel == null || m_GoldChannel.IsDisposed)
			{
				m_GoldChannel = new InformationForm();
				m_GoldChannel.Text = Resources.InformationFormTextNormal;
			}
			m_GoldChannel.Url = url;
			return m_GoldChannel;
		}

		private static InformationForm InitForeignExchangeChannelPage(Uri url)
		{
			if (m_ForeignExchangeChannel == null || m_ForeignExchangeChannel.IsDisposed)
			{
				m_ForeignExchangeChannel = new InformationForm();
				m_ForeignExchangeChannel.Text = Resources.InformationFormTextNormal;
			}
			m_ForeignExchangeChannel.Url = url;
			return m_ForeignExchangeChannel;
		}

		private static InformationForm InitFuturesChannelPage(Uri url)
		{
			if (m_FuturesChannel == null || m_FuturesChannel.IsDisposed)
			{
				m_FuturesChannel = new InformationForm();
				m_FuturesChannel.Text = Resources.InformationFormTextNormal;
			}
			m_FuturesChannel.Url = url;
			return m_FuturesChannel;
		}

		private static InformationForm InitASharesDataCenterPage(Uri url)
		{
			if (m_ASharesDataCenter == null || m_ASharesDataCenter.IsDisposed)
			{
				m_ASharesDataCenter = new InformationForm();
				m_ASharesDataCenter.Text = Resources.InformationFormTextNormal;
			}
			m_ASharesDataCenter.Url = url;
			return m_ASharesDataCenter;
		}

		private static InformationForm InitASharesF10Page(Uri url)
		{
			if (m_ASharesF10 == null || m_ASharesF10.IsDisposed)
			{
				m_ASharesF10 = new InformationForm();
				m_ASharesF10.Text = Resources.InformationFormTextNormal;
			}
			m_ASharesF10.Url = url;
			// Tags the form so its key-press handler opens the security lookup for this page kind;
			// it is set on every call, including reuse.
			m_ASharesF10.CurrentSiteType = WebSiteType.ASharesF10;
			return m_ASharesF10;
		}
		
		private static InformationForm InitASharesForecastPage(Uri url)
		{
			if (m_ASharesForecast == null || m_ASharesForecast.IsDisposed)
			{
				m_ASharesForecast = new InformationForm();
				m_ASharesForecast.Text = Resources.InformationFormTextNormal;
			}
			m_ASharesForecast.Url = url;
			return m_ASharesForecast;
		}

		private static InformationForm InitHSharesDataCenterPage(Uri url)
		{
			if (m_HSharesDataCenter == null || m_HSharesDataCenter.IsDisposed)
			{
				m_HSharesDataCenter = new InformationForm();
				m_HSharesDataCenter.Text = Resources.InformationFormTextNormal;
			}
			m_HSharesDataCenter.Url = url;
			return m_HSharesDataCenter;
		}

		private static InformationForm InitHSharesF10Page(Uri url)
		{
			if (m_HSharesF10 == null || m_HSharesF10.IsDisposed)
			{
				m_HSharesF10 = new InformationForm();
				m_HSharesF10.Text = Resources.InformationFormTextNormal;
			}
			m_HSharesF10.Url = url;
			// Same tagging as the A-share F10 page, which selects the H-share lookup filter in the
			// form's key handler.
			m_HSharesF10.CurrentSiteType = WebSiteType.HSharesF10;
			return m_HSharesF10;
		}

		private static InformationForm InitHSharesF11Page(Uri url)
		{
			if (m_HSharesF11 == null || m_HSharesF11.IsDisposed)
			{
				m_HSharesF11 = new InformationForm();
				m_HSharesF11.Text = Resources.InformationFormTextNormal;
			}
			m_HSharesF11.Url = url;
			m_HSharesF11.CurrentSiteType = WebSiteType.HSharesF11;
			return m_HSharesF11;
		}

		private static InformationForm InitHSharesForecastPage(Uri url)
		{
			if (m_HSharesForecast == null || m_HSharesForecast.IsDisposed)
			{
				m_HSharesForecast = new InformationForm();
				m_HSharesForecast.Text = Resources.InformationFormTextNormal;
			}
			m_HSharesForecast.Url = url;
			return m_HSharesForecast;
		}

		private static InformationForm InitNewColligate(Uri url)
		{
			if (m_NewColligate == null || m_NewColligate.IsDisposed)
			{
				m_NewColligate = new InformationForm();
				m_NewColligate.Text = Resources.InformationFormTextNormal;
			}
			m_NewColligate.Url = url;
			return m_NewColligate;
		}

		private static InformationForm InitMainIndexBrower(Uri url)
		{
			if (m_MainIndexBrower == null || m_MainIndexBrower.IsDisposed)
			{
				m_MainIndexBrower = new InformationForm();
				m_MainIndexBrower.Text = Resources.InformationFormTextNormal;
			}
			m_MainIndexBrower.Url = url;
			return m_MainIndexBrower;
		}

		private static InformationForm InitOtherNews(Uri url)
		{
			if (m_OtherNews == null || m_OtherNews.IsDisposed)
			{
				m_OtherNews = new InformationForm();
				// Uses a fixed caption here instead of the resource string that the other pages
				// use.
				m_OtherNews.Text = "自定义资讯";
			}
			m_OtherNews.Url = url;
			return m_OtherNews;
		}

		private static InformationForm InitPublicityCalendar(Uri url)
		{
			if (m_PublicityCalendar == null || m_PublicityCalendar.IsDisposed)
			{
				m_PublicityCalendar = new InformationForm();
				m_PublicityCalendar.Text = Resources.InformationFormTextNormal;
			}
			m_PublicityCalendar.Url = url;
			return m_PublicityCalendar;
		}

		/// <summary>
		/// Index forms get no address here; OpenEconomyIndex calls IniDefultPage on the result
		/// after fetching it.
		/// </summary>
		private static MultilateralIndexForm InitMultilateraIndex()
		{
			if (m_MultilateraIndex == null || m_MultilateraIndex.IsDisposed)
			{
				// The constructor argument selects the index kind; the same form class backs both
				// index windows.
				m_MultilateraIndex = new MultilateralIndexForm(IndexType.MultilateraIndex);
			}
			return m_MultilateraIndex;
		}

		private static MultilateralIndexForm InitSigleIndex()
		{
			if (m_SigleIndex == null || m_SigleIndex.IsDisposed)
			{
				m_SigleIndex = new MultilateralIndexForm(IndexType.Single);
			}
			return m_SigleIndex;
		}

		private static InformationForm InitTodayRead()
		{
			if (m_TodayRead == null || m_TodayRead.IsDisposed)
			{
				m_TodayRead = new InformationForm();
				m_TodayRead.Text = Resources.InformationFormTextNormal;
			}
			// Ignores the shared url field and always navigates again to a fixed page under
			// InformationRoot.
			m_TodayRead.Url = new Uri(ApplicationParamater.InformationRoot, "TodayRead.aspx?NavType=TodayRead");
			return m_TodayRead;
		}

		private static SystemFristPageFrom InitNagetivePage()
		{
			if (m_NagetivePage == null || m_NagetivePage.IsDisposed)
			{
				m_NagetivePage = new SystemFristPageFrom();
				m_NagetivePage.Text = Resources.InformationFormTextNormal;
			}
			// Same fixed-address approach as InitTodayRead, with a different relative path.
			m_NagetivePage.Url = new Uri(ApplicationParamater.InformationRoot, "ForClient/analySys.aspx");
			return m_NagetivePage;
		}

		private static InformationForm InitHelpPage()
		{
			if (m_HelpPage == null || m_HelpPage.IsDisposed)
			{
				m_HelpPage = new InformationForm();
				m_HelpPage.Text = Resources.InformationFormTextNormal;
			}

			// A configured help address wins; otherwise the built-in fallback address is used. It
			// is assigned on every call, so it also replaces any address that OpenOperateHelp set
			// on the same shared window.
			if (ApplicationParamater.NominalInfo.HelpSite != null)
			{
				m_HelpPage.Url = ApplicationParamater.NominalInfo.HelpSite;
			}
			else
			{
				m_HelpPage.Url = new Uri("http://www.vendor.example/Help/");
			}
			return m_HelpPage;
		}


		/// <summary>
		/// Thin public wrappers over the cached properties; each returns the form without showing
		/// it, so the caller must show it.
		/// </summary>
		public static InformationForm OpenTodayRead()
		{
			return TodayRead;
		}

		public static SystemFristPageFrom OpenNagetive()
		{
			return NagetivePage;
		}

		public static InformationForm OpenHelp()
		{
			return HelpPage;
		}

		/// <summary>
		/// Always creates a fresh, uncached form, so repeated calls open separate windows.
		/// </summary>
		public static InformationForm OpenWebSite(Uri url)
		{
			InformationForm info = new InformationForm();
			info.Text = Resources.InformationFormTextNormal;
			info.Url = url;
			return info;
		}

		public static InformationForm OpenSubSite(string abs)
		{
			// Resolves abs against InformationRoot using Uri's base-plus-relative rules: a base
			// path ending in "/info/" plus "a.aspx" gives "/info/a.aspx", but without the trailing
			// slash the last segment is replaced, giving "/a.aspx".
			Uri url = new Uri(ApplicationParamater.InformationRoot, abs);
			return OpenWebSite(url);
		}

		/// <summary> 打开宏观和领导者界面 </summary>
		public static MultilateralIndexForm OpenEconomyIndex(WebSiteType webtype)
		{
			// Only MultilateraIndex and Single map to a form; any other value leaves indexForm
			// null and ends in the ArgumentException below. IniDefultPage runs on every call,
			// including when a cached form is reused.
			MultilateralIndexForm indexForm = null;
			switch (webtype)
			{
				case WebSiteType.MultilateraIndex:
					indexForm = MultilateraIndex;
					indexForm.IniDefultPage();
					break;
				case WebSiteType.Single:
					indexForm = SigleIndex;
					indexForm.IniDefultPage();
					break;
			}
			if (indexForm == null)
			{
				throw new ArgumentException("webtype");
			}
			return indexForm;
		}

		public static InformationForm OpenSubSite(WebSiteType webtype, string abs)
		{
			// The empty check comes before the root check, so an empty path throws even when no
			// information root is configured.
			if (string.IsNullOrEmpty(abs))
			{ throw new ArgumentNullException("abs"); }
            /// 若未配置资讯的IP就不打开资讯页面直接返回null
            if (ApplicationParamater.InformationRoot == null) { return null; }
			// Each case stores its address in the shared url field before reading the property,
			// because the property's Init method reads that field; swapping the two lines would
			// navigate to the previous address. The null-root return above covers every kind,
			// including OtherNews, which never uses the root.
			InformationForm info = null;
			switch (webtype)
			{
				case WebSiteType.FinanceNew:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = FinanceNew;
					break;
				case WebSiteType.ASharesChannel:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = ASharesChannel;
					break;
				case WebSiteType.HSharesChannel:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = HSharesChannel;
					break;
				case WebSiteType.GoldChannel:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = GoldChannel;
					break;
				case WebSiteType.FuturesChannel:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = FuturesChannel;
					break;
				case WebSiteType.ForeignExchangeChannel:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = ForeignExchangeChannel;
					break;
				case WebSiteType.ASharesDataCenter:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = ASharesDataCenter;
					break;
				case WebSiteType.ASharesF10:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = ASharesF10;
					break;
				case WebSiteType.ASharesForecast:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = ASharesForecast;
					break;
				case WebSiteType.HSharesDataCenter:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = HSharesDataCenter;
					break;
				case WebSiteType.HSharesF10:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = HSharesF10;
					break;
				case WebSiteType.HSharesF11:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = HSharesF11;
					break;
				case WebSiteType.HSharesForecast:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = HSharesForecast;
					break;
				case WebSiteType.MainIndexBrower:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = MainIndexBrower;
					break;

				case WebSiteType.PublicityCalendar:
					url = new Uri(ApplicationParamater.InformationRoot, abs);
					info = PublicityCalendar;
					break;
				case WebSiteType.NewColligate:
					// The news root, when configured, takes precedence for this one page kind;
					// otherwise the address falls back to InformationRoot like the other cases.
					if (ApplicationParamater.NewsAddressRoot != null)
					{
						url = new Uri(ApplicationParamater.NewsAddressRoot, abs);
					}
					else
					{
						url = new Uri(ApplicationParamater.InformationRoot, abs);
					}
					info = NewColligate;
					break;
				case WebSiteType.OtherNews:
					// Here abs must be a full absolute address; a relative path makes the Uri
					// constructor throw UriFormatException.
					url = new Uri(abs);
					info = OtherNews;
					break;
			}
			// Any WebSiteType without a case here, such as the index types handled by
			// OpenEconomyIndex, leaves info null and throws.
			if (info == null)
			{
				throw new ArgumentException("webtype");
			}
			return info;
		}

		/// <summary>
		/// 打开操作系数设置帮助大全
		/// </summary>
		/// <returns></returns>
		public static InformationForm OpenOperateHelp()
		{
			// Reuses the shared help window: the HelpPage getter first sets the default help
			// address, then this line replaces it, so OpenHelp and this method share one window
			// that shows whichever was opened last.
			InformationForm info = HelpPage;
			info.Url = new Uri("http://www.vendor.example/help/newkjjsm.html");
			
			return info;
		}
	}
}
