/*
 * A tabbed panel for one quoted goods, with a related-goods page and company, financial and latest
 * news lists. Setting Goods passes it to the goods panel and the first two lists, and starts an
 * empty news map. ResponseNews then stores each QuoteNews by kind on the UI thread, and
 * OnNewsChanged shows and fills the matching page. Clicks on a news title or kind are turned into
 * a Uri and raised as UrlClick. Focus and visible-count changes from the child controls are raised
 * again as this control's own events, all kept in the base Events list under static key objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
    public partial class HKRelevance : UserControl
    {
        /// <summary>
        /// Current goods; it changes only through the Goods setter, so the children are updated at
        /// the same time.
        /// </summary>
        private QuoteGoods m_goods;
        private Pen pen;
        /// <summary>
        /// News per kind for the current goods. It is null until Goods is first set, and each Goods
        /// change replaces it with a new empty map.
        /// </summary>
        private Dictionary<NewsKind, QuoteNews> m_News;

        /// <summary>
        /// Static key objects: each instance keeps its handlers in its own Events list, and the
        /// keys only tell the events apart.
        /// </summary>
        private static readonly object focusGoodsChanged = new object();

        public event EventHandler FocusGoodsChanged
        {
            // Synchronized takes a lock on this instance while the handler is added.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Events.AddHandler(focusGoodsChanged, value);
            }
            remove
            {
                Events.RemoveHandler(focusGoodsChanged, value);
            }
        }

        public GoodsBase FocusGoods
        {
            get;
            set;
        }

        private void hkRelevanceGoods1_FocusGoodsChanged(object sender, EventArgs e)
        {
            // FocusGoods is copied before the event is raised, so handlers that read it see the
            // new focus; the child's EventArgs are passed on unchanged.
            FocusGoods = this.hkRelevanceGoods1.FocusGoods;
            if (Events[focusGoodsChanged] != null)
            {
                ((EventHandler)Events[focusGoodsChanged])(this, e);
            }
        }
        private static readonly object urlClick = new object();
        /// <summary>
        /// Raised with the built Uri when a news title or kind is clicked in any of the three
        /// lists, and only when that Uri is not null.
        /// </summary>
        public event EventHandler<UriEventArgs> UrlClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Events.AddHandler(urlClick, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Events.RemoveHandler(urlClick, value);
            }
        }

        private static readonly object focusedRowOpen = new object();

        private static readonly object visibleNewsCountChanged = new object();

        /// <summary>
        /// Raised when any of the three news lists reports a change in its visible item count,
        /// though VisibleNews reads only the company list.
        /// </summary>
        public event EventHandler VisibleNewsCountChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Events.AddHandler(visibleNewsCountChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Events.RemoveHandler(visibleNewsCountChanged, value);
            }
        }

        private static readonly object visibleGoodsChanged = new object();

        public event EventHandler VisibleGoodsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Events.AddHandler(visibleGoodsChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Events.RemoveHandler(visibleGoodsChanged, value);
            }
        }

        public event EventHandler FocusedRowOpen
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Events.AddHandler(focusedRowOpen, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Events.RemoveHandler(focusedRowOpen, value);
            }
        }

        public QuoteGoods Goods
        {
            get { return m_goods; }
            set
            {
                // Assigning the value already held does nothing, so a repeated set does not reset
                // the news map.
                if (m_goods != value)
                {
                    m_goods = value;
                    // Runs after m_goods is assigned, because OnGoodsChanged reads the field.
                    OnGoodsChanged();
                }
            }
        }

        public HKRelevance()
        {
            InitializeComponent();
            if (DesignMode == false)
            {
                pen = new Pen(Color.Red);

                // Each page's Tag holds its NewsKind so OnNewsChanged can match pages to map keys;
                // the goods page gets -1 so the cast there also works for it, and it has no case
                // in that switch.
                pageGoods.Tag = (NewsKind)(-1);
                pageNews.Tag = NewsKind.News;
                pageComNews.Tag = NewsKind.CompanyNews;
                pageFinanceNews.Tag = NewsKind.FinancialNews;
                // Focus on the tab control or on the company and financial lists is raised again
                // as this control's GotFocus.
                panel1.GotFocus += Control_GotFocus;
                newsList1.GotFocus += Control_GotFocus;
                newsList2.GotFocus +=Control_GotFocus;
            }
        }

        public QuoteNewsLine SelectedNewsLine
        {
            get
            {
                // A cast of the list's selected item; null stays null through the cast.
                return (QuoteNewsLine)newsList3.SelectedItem;
            }
        }

        public QuoteNewsLine SelectedFNewsLine
        {
            get
            {
                return (QuoteNewsLine)newsList2.SelectedItem;
            }
        }

        public QuoteNewsLine SelectedCNewsLine
        {
            get
            {
                return (QuoteNewsLine)newsList1.SelectedItem;
            }
        }

        public int VisibleNews
        {
            get
            {
                // Counts only the company news list.
                return this.newsList1.VisibleItemCount;
            }
        }

        private void OnGoodsChanged()
        {
            this.hkRelevanceGoods1.Goods = m_goods;
            this.newsList1.Goods = m_goods;
            this.newsList2.Goods = m_goods;
            // Only the map is emptied here; the lists keep their old items until news for the new
            // goods arrives or NewsClear runs.
            m_News = new Dictionary<NewsKind, QuoteNews>();
        }

        public void NewsClear()
        {
            // Before a handle exists there is no UI thread to marshal to, so the lists are cleared
            // on the calling thread.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(NewsRemoveAll));
                return;
            }
            NewsRemoveAll();
        }

        private void NewsRemoveAll()
        {
            newsList1.Items = null;
            newsList2.Items = null;
            newsList3.Items = null;
            // Hides the three news pages and leaves the goods page. A later response makes a page
            // visible again when news of its kind arrives.
            pageComNews.PageVisible = pageFinanceNews.PageVisible = pageNews.PageVisible = false; 
        }

        public void ResponseNews(QuoteNews news)
        {
            // The map is read and replaced on the UI thread, so a worker thread's news is written
            // there too.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { ResponseNews(news); }));
                return;
            }
            // Example: news that arrives before Goods is first set is dropped, because the map is
            // still null. After that, a second CompanyNews response replaces the first.
            if (m_News != null)
            {
                // One entry per kind: a repeated kind overwrites the older one, so a page shows
                // the newest response.
                if (m_News.ContainsKey(news.Kind))
                {
                    m_News[news.Kind] = news;
                }
                else
                {
                    m_News.Add(news.Kind, news);
                }
                // Responses may come from a worker thread, and the lists must be filled on the UI
                // thread, as the map update above is.
                if (IsHandleCreated && InvokeRequired)
                {
                    Invoke(new MethodInvoker(OnNewsChanged));
                    return;
                }
                OnNewsChanged();
            }
        }

        /// <summary>
        /// Walks the tab pages and, for each page whose Tag kind is in the map, makes the page
        /// visible and gives that kind's list to its NewsList. Pages whose kind is absent keep
        /// their visibility and items.
        /// </summary>
        private void OnNewsChanged()
        {
            if (m_News == null)
            {
                this.newsList1.Items = null;
                this.newsList2.Items = null;
                this.newsList2.Items = null; 
            }
            else
            {
                NewsKind kind;
                foreach (DevExpress.XtraTab.XtraTabPage tabPage in this.panel1.TabPages)
                {
                    kind = (NewsKind)tabPage.Tag;
                    if (m_News.ContainsKey(kind) == true)
                    {
                        tabPage.PageVisible = true;
                        switch (kind)
                        {
                            case NewsKind.News:
                                this.newsList3.Items = m_News[kind].List;
                                break;
                            case NewsKind.CompanyNews:
                                this.newsList1.Items = m_News[kind].List;
                                break;
                            case NewsKind.FinancialNews:
                                this.newsList2.Items = m_News[kind].List;
                                break;
                        }
                    }
                }

                // With no page selected, all three lists are emptied, even though pages may have
                // just been made visible.
                if (panel1.SelectedTabPage == null)
                {
                    this.newsList1.Items = null;
                    this.newsList2.Items = null;
                    this.newsList3.Items = null; 
                }
            }
        }

        #region 公司新闻

        /// <summary>
        /// Builds the article Uri from the selected line's Category and Id plus the current Goods.
        /// A line must be selected, because SelectedCNewsLine is read without a null check.
        /// </summary>
        private void newsList1_NewsTitleClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetNewsUrlById(SelectedCNewsLine.Category, Goods, SelectedCNewsLine.Id);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        /// <summary>
        /// A kind click builds the Uri from the selected line's Category and Code instead, without
        /// the goods.
        /// </summary>
        private void newsList1_NewsKindClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetKindNews(SelectedCNewsLine.Category, SelectedCNewsLine.Code);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        /// <summary>
        /// These forwarders raise a child's input events again as this control's own; of them, the
        /// constructor attaches only Control_GotFocus.
        /// </summary>
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            this.OnMouseUp(e);
        }

        private void Control_Click(object sender, EventArgs e)
        {
            this.OnClick(e);
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        private void Control_MouseCaptureChanged(object sender, EventArgs e)
        {
            OnMouseCaptureChanged(e);
        }

        private void Control_MouseClick(object sender, MouseEventArgs e)
        {
            OnMouseClick(e);
        }

        private void Control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OnMouseDoubleClick(e);
        }

        private void Control_DoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick(e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        #endregion

        #region 财经新闻

        /// <summary>
        /// Same steps as the company news handlers, but they read the financial list's selection.
        /// </summary>
        private void newsList2_NewsKindClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetKindNews(SelectedFNewsLine.Category, SelectedFNewsLine.Code);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        private void newsList2_NewsTitleClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetNewsUrlById(SelectedFNewsLine.Category, Goods, SelectedFNewsLine.Id);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        #endregion

        /// <summary>
        /// All three lists raise one shared event and pass their EventArgs through unchanged.
        /// </summary>
        private void newsList1_VisibleItemCountChanged(object sender, EventArgs e)
        {
            if (Events[visibleNewsCountChanged] != null)
            {
                ((EventHandler)Events[visibleNewsCountChanged])(this, e);
            }
        }

        private void newsList2_VisibleItemCountChanged(object sender, EventArgs e)
        {
            if (Events[visibleNewsCountChanged] != null)
            {
                ((EventHandler)Events[visibleNewsCountChanged])(this, e);
            }
        }

        /// <summary>
        /// Handlers for the latest news list, built the same way from that list's own selection.
        /// </summary>
        private void newsList3_NewsTitleClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetNewsUrlById(SelectedNewsLine.Category, Goods, SelectedNewsLine.Id);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        private void newsList3_NewsKindClick(object sender, EventArgs e)
        {
            Uri url = NewsRelevanceExpress.GetKindNews(SelectedNewsLine.Category, SelectedNewsLine.Code);
            if (Events[urlClick] != null && url != null)
            {
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        private void newsList3_VisibleItemCountChanged(object sender, EventArgs e)
        {
            if (Events[visibleNewsCountChanged] != null)
            {
                ((EventHandler)Events[visibleNewsCountChanged])(this, e);
            }
        }
    }
}
