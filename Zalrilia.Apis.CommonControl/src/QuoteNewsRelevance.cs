/*
 * Shows news for one goods in a tabbed list and, in the header layout, a grid of related goods
 * chosen through a combo of relevance expressions. Setting Goods clears the per-kind news map and
 * refills the combo. ResponseNews may be called off the UI thread; it stores the latest news of
 * each kind, then OnNewsChanged shows only the tabs that have news and loads the selected tab's
 * items through ChangeNews. Clicks on titles, kinds, the More link and the combo's detail button
 * become UrlClick or RelevanceDetailOpen events, and grid and list notifications are raised again
 * with this control as sender. UpdateTik and UpdateLastTik repaint grid rows for goods already
 * shown, and SetState collapses the control to its minimum height and records that state in the
 * application options.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
    /// <summary>
    /// 高新新闻
    /// </summary>
    public class QuoteNewsRelevance : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// These static keys identify each event in the Events list. Every instance shares the
        /// keys, but each control keeps its own handler list.
        /// </summary>
        private static object urlClick = new object();
        /// <summary>
        /// 链接点击
        /// </summary>
        public event EventHandler<UriEventArgs> UrlClick
        {
            add { this.Events.AddHandler(QuoteNewsRelevance.urlClick, value); }
            remove { this.Events.RemoveHandler(QuoteNewsRelevance.urlClick, value); }
        }

        /// <summary>
        /// Each key indexes this control's EventHandlerList. The raise sites below read
        /// Events[key], test it for null because no handler may be attached, and cast it back to
        /// the event's delegate type.
        /// </summary>
        private static object focusedRowOpen = new object();
        private static object visibleGoodsChanged = new object();
        private static object relevanceDetailOpen = new object();
        private static object visibleNewsCountChanged = new object();
        /// <summary>
        /// 新闻标题显示条数改变
        /// </summary>
        public event EventHandler VisibleNewsCountChanged
        {
            add { this.Events.AddHandler(QuoteNewsRelevance.visibleNewsCountChanged, value); }
            remove { this.Events.RemoveHandler(QuoteNewsRelevance.visibleNewsCountChanged, value); }
        }
        /// <summary>
        /// 关联详细显示
        /// </summary>
        public event EventHandler<CommonControl.Quote.RelevanceExpress> RelevanceDetailOpen
        {
            add { this.Events.AddHandler(QuoteNewsRelevance.relevanceDetailOpen, value); }
            remove { this.Events.RemoveHandler(QuoteNewsRelevance.relevanceDetailOpen, value); }
        }
        /// <summary>
        /// 数量改变
        /// </summary>
        public event EventHandler VisibleGoodsChanged
        {
            add { this.Events.AddHandler(QuoteNewsRelevance.visibleGoodsChanged, value); }
            remove { this.Events.RemoveHandler(QuoteNewsRelevance.visibleGoodsChanged, value); }
        }
        /// <summary>
        /// 获取焦点改变
        /// </summary>
        public event EventHandler FocusedRowOpen
        {
            add { this.Events.AddHandler(QuoteNewsRelevance.focusedRowOpen, value); }
            remove { this.Events.RemoveHandler(QuoteNewsRelevance.focusedRowOpen, value); }
        }

        /// <summary>
        /// The current goods. ChangeNews reads it for the goods check, and it is passed to the
        /// relevance expression lookup, the index component query and the More and article URL
        /// builders.
        /// </summary>
        QuoteGoods m_goods;
        /// <summary>
        /// 当前相关新闻商品
        /// </summary>
        public QuoteGoods Goods
        {
            get { return m_goods; }
            set
            {
                // Setting the goods it already holds does nothing, so the news set and the
                // relevance combo are not reset.
                if (m_goods != value)
                {
                    // The field is assigned before OnGoodsChanged runs, because that method reads
                    // m_goods for the news list and the relevance expressions.
                    m_goods = value;
                    OnGoodsChanged();
                }
            }
        }

        /// <summary>
        /// 当前焦点商品
        /// </summary>
        public QuoteGoods FocusedGoods
        {
            get
            {
                // This returns null while the grid has no visible goods list.
                if (quoteGrid1.VisibleGoods != null)
                    return (QuoteGoods)quoteGrid1.GetRow(quoteGrid1.FocusedRowHandle);
                return null;
            }
        }

        /// <summary>
        /// 获取当前选择的新闻
        /// </summary>
        public QuoteNewsLine SelectedNewsLine
        {
            // Casts the list's selected item. It is null when nothing is selected, and the title
            // and kind click handlers check for that before building a URL.
            get { return (QuoteNewsLine)newsList1.SelectedItem; }
        }

        /// <summary>
        /// 显示条数
        /// </summary>
        public int VisibleNews
        {
            // The count is reported by the news list itself. VisibleNewsCountChanged tells the
            // host when it changes.
            get { return newsList1.VisibleItemCount; }
        }
        /// <summary>
        /// 可显示的商品
        /// </summary>
        public GoodsKeyedCollection VisibleGoods
        {
            // This is the grid's own list, the same one that UpdateTik and UpdateLastTik search to
            // find the rows to repaint.
            get { return quoteGrid1.VisibleGoods; }
        }

        /// <summary>
        /// Puts the stored news of one kind into the list. It is called after the selected tab
        /// changes or after new news arrives. A kind with no stored entry leaves the list as it
        /// was, so a caller that wants it empty clears it first, as panel1_SelectedPageChanged
        /// does.
        /// </summary>
        private void ChangeNews(NewsKind kind)
        {
            if (m_News != null && m_News.ContainsKey(kind))
            {
                QuoteNews news = m_News[kind];
                // News is shown only if it belongs to the current goods, or if the current goods
                // is on the nominal exchange code and that code is non-empty. A response for any
                // other goods leaves the list unchanged.
                if (m_goods.Equals(news.Goods)
                    || (this.m_goods.ExchangeCode == QuoteCategoryManager.NominalExchangeCode
                      && !string.IsNullOrEmpty(QuoteCategoryManager.NominalExchangeCode)))
                {
                    newsList1.Items = news.List;
                }
            }
            //处理"更多"
            newsList1.Width = panel4.Width;
            // The list width is set to the bottom strip's width, and the link moves 15 pixels left
            // of its current position, so each call shifts it further.
            linkLabel1.Location = new Point(linkLabel1.Location.X - 15, linkLabel1.Location.Y);
        }



        /// <summary>
        /// Holds the latest news for each kind for the current goods. It is null until Goods is
        /// first set, replaced by a new empty map on each goods change, and written only on the UI
        /// thread by ResponseNews.
        /// </summary>
        Dictionary<NewsKind, QuoteNews> m_News;

        private void OnGoodsChanged()
        {
            // A new goods starts with an empty set of news kinds, so news received for the
            // previous goods is dropped. Until Goods is first set, m_News stays null and
            // ResponseNews ignores every message.
            m_News = new Dictionary<NewsKind, QuoteNews>();
            // The list items are not cleared here, so the previous goods' titles stay until a tab
            // change, NewsClear or the next news refresh replaces them.
            newsList1.Goods = m_goods;
            // The relevance combo and grid are filled only when the header position is used. In
            // the other position they stay hidden.
            if (ApplicationOptions.Default.QuoteView.VisiblePosition == HomePageVisiblePosition.Header)
            {
                this.comboBox1.Properties.Items.Clear();

                // The expressions depend on the current goods, so the combo is rebuilt from
                // scratch on every goods change.
                m_ExpressCollection = CommonControl.Quote.QuoteRelevanceExpress.GetRelevanceExpress(this.m_goods);

                foreach (CommonControl.Quote.RelevanceExpress express in m_ExpressCollection)
                {
                    this.comboBox1.Properties.Items.Add(express);
                }
                // Selecting the first entry raises SelectedValueChanged, which loads the grid rows
                // and columns for that expression.
                this.comboBox1.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Holds the last expression list fetched for the current goods. The combo items are the
        /// same objects.
        /// </summary>
        private Collection<CommonControl.Quote.RelevanceExpress> m_ExpressCollection;
        /// <summary>
        /// Refreshes the tab strip and the list after ResponseNews stores news. It shows a tab only
        /// for kinds present in m_News, may rename the Nominal tab, and loads the selected tab
        /// through ChangeNews. It runs on the UI thread.
        /// </summary>
        private void OnNewsChanged()
        {
            //标题Dock=fill后"更多"的位置会变动
            linkLabel1.Location = new Point(linkLabel1.Location.X - 15, linkLabel1.Location.Y);
            newsList1.Width = panel4.Width;
            if (m_News == null)
            {
                newsList1.Items = null;
                return;
            }
            //修改标题
            foreach (DevExpress.XtraTab.XtraTabPage page in this.panel1.TabPages)
            {
                // Every tab page must carry a NewsKind tag, which the constructor sets. A tab
                // stays hidden until news of its kind has been received.
                NewsKind kind = (NewsKind)page.Tag;
                if (!m_News.ContainsKey(kind))
                    page.PageVisible = false;
                else
                {
                    page.PageVisible = true;
                    switch (kind)
                    {
                        case NewsKind.Nominal:
                            // The configured text replaces the tab title only when it is
                            // non-empty. Otherwise the designer title is kept.
                            if (!string.IsNullOrEmpty(ApplicationParamater.NominalInfo.NewConfig.MemberCommentary))
                                page.Text = ApplicationParamater.NominalInfo.NewConfig.MemberCommentary;
                            break;
                    }

                }
            }
            //修改新闻信息
            if (panel1.SelectedTabPage != null)
            {
                // If the selected tab's kind has no stored news yet, ChangeNews leaves the list
                // unchanged.
                NewsKind kind = (NewsKind)panel1.SelectedTabPage.Tag;
                ChangeNews(kind);
            }
            else
                newsList1.Items = null;
        }


        /// <summary>
        /// Red pen for the separator lines drawn by panel3_Paint and panel4_Paint. It is created in
        /// the constructor outside design mode and disposed in Dispose.
        /// </summary>
        Pen pen;
        /// <summary>
        /// 构造
        /// </summary>
        public QuoteNewsRelevance()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                pen = new Pen(Color.Red);
                // Each tab page is tagged with its NewsKind. OnNewsChanged, ChangeNews,
                // panel1_SelectedPageChanged and the More link all cast the Tag back to read it.
                this.pageNew.Tag = NewsKind.Latest;
                this.pageFinance.Tag = NewsKind.CompanyFinance;
                this.pageCompany.Tag = NewsKind.Company;
                this.pageNominalGold.Tag = NewsKind.Nominal;
                // Focus on any of these child controls is raised as this control's own GotFocus.
                this.linkLabel1.GotFocus += new EventHandler(Control_GotFocus);
                this.panel1.GotFocus += new EventHandler(Control_GotFocus);
                this.newsList1.GotFocus += new EventHandler(Control_GotFocus);
                this.buttonEdit1.GotFocus += new EventHandler(Control_GotFocus);
            }
            //1:左侧，0：顶部 显示
            if (ApplicationOptions.Default.QuoteView.VisiblePosition != HomePageVisiblePosition.Header)
            {
                // Outside the header position, the relevance panel, combo, splitter and grid are
                // hidden, leaving the news list and its tab strip across the full width.
                this.panel2.Visible = false;
                this.comboBox1.Visible = false;
                this.splitter1.Visible = false;
                this.quoteGrid1.Visible = false;
                linkLabel1.Location = new Point(linkLabel1.Location.X - 15, linkLabel1.Location.Y);
                newsList1.Width = panel4.Width;
            }
        }
        /// <summary>
        /// 用户操作，需要改变界面
        /// </summary>
        public void UserOperationChange()
        {
            // Applies a change of the position option at run time. The header position shows the
            // relevance area and refills the combo for the current goods, as OnGoodsChanged does.
            // The other position hides that area, as the constructor does.
            if (ApplicationOptions.Default.QuoteView.VisiblePosition == HomePageVisiblePosition.Header)
            {
                this.panel2.Visible = true;
                this.comboBox1.Visible = true;
                this.splitter1.Visible = true;
                this.quoteGrid1.Visible = true;
                this.comboBox1.Properties.Items.Clear();

                m_ExpressCollection = CommonControl.Quote.QuoteRelevanceExpress.GetRelevanceExpress(this.m_goods);

                foreach (CommonControl.Quote.RelevanceExpress express in m_ExpressCollection)
                {
                    this.comboBox1.Properties.Items.Add(express);
                }
                this.comboBox1.SelectedIndex = 0;
            }
            else
            {
                this.panel2.Visible = false;
                this.comboBox1.Visible = false;
                this.splitter1.Visible = false;
                this.quoteGrid1.Visible = false;
                linkLabel1.Location = new Point(linkLabel1.Location.X - 15, linkLabel1.Location.Y);
                newsList1.Width = panel4.Width;
            }
        }

        /// <summary>
        /// Each grid cell is drawn by PriceSources according to the goods' category. A row with no
        /// goods object is skipped.
        /// </summary>
        private void quoteGrid1_CustomDrawCell(object sender, CommonControl.Quote.CustomDrawCellEventArgs e)
        {
            QuoteGoods goods = (QuoteGoods)e.View.GetRow(e.DrawArgs.RowHandle);
            if (goods != null)
                PriceSources.CustomDrawCell(goods.Category, goods, e);
        }

        private void comboBox1_SelectedValueChanged(object sender, EventArgs e)
        {
            // With no selected item, the grid keeps its current rows and columns.
            if (comboBox1.SelectedItem != null)
            {
                CommonControl.Quote.RelevanceExpress express = (CommonControl.Quote.RelevanceExpress)comboBox1.SelectedItem;

                switch (express.ExpressType)
                {
                    case CommonControl.Quote.RelevanceExpressType.Express:

                        // Express selects rows by the expression, IndexCode takes the index
                        // components of the current goods, and UserPlate takes a custom plate.
                        this.quoteGrid1.GoodsRows = QuoteCategoryManager.SelectGoodsRow(express.Expression, true);

                        break;
                    case CommonControl.Quote.RelevanceExpressType.IndexCode:
                        this.quoteGrid1.GoodsRows = QuoteCategoryManager.SelectIndexComponentRow(this.m_goods);
                        break;
                    case CommonControl.Quote.RelevanceExpressType.UserPlate:
                        this.quoteGrid1.GoodsRows = QuoteCategoryManager.SelectCustomPlateGoods(express.Expression);
                        break;
                }

                // Columns are rebuilt after the rows are assigned, on every selection change.
                PriceSources.CreateField(this.quoteGrid1.Columns, QuoteCategory.Relevance);
            }
        }

        private void buttonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // A Tag of true marks the panel as collapsed, so a click expands it. The Tag is null
            // before the first SetState, so the first click collapses.
            if (true.Equals(e.Button.Tag))
                SetState(false);
            else
                SetState(true);
        }

        /// <summary>
        /// Draws a red line across the top edge of the combo strip, from x 0 to the panel's width.
        /// </summary>
        private void panel3_Paint(object sender, PaintEventArgs e)
        {
            //绘制线条
            Point p1 = new Point(0, 0);
            Point p2 = new Point(panel3.Width, 0);
            e.Graphics.DrawLine(pen, p1, p2);
        }

        private void quoteGrid1_VisibleGoodsChanged(object sender, EventArgs e)
        {
            // The grid events are raised again with this control as the sender.
            if (Events[visibleGoodsChanged] != null)
                ((EventHandler)Events[visibleGoodsChanged])(this, e);
        }

        /// <summary>
        /// Raised again with this control as sender. FocusedGoods gives the goods of the focused
        /// row.
        /// </summary>
        private void quoteGrid1_FocusedRowOpen(object sender, EventArgs e)
        {
            if (Events[focusedRowOpen] != null)
                ((EventHandler)Events[focusedRowOpen])(this, e);
        }

        //更新行情
        /// <summary>
        /// 更新行情
        /// </summary>
        /// <param name="e"></param>
        public void UpdateTik(UpdateTikQuoteEventArgs e)
        {
            // Nothing is refreshed while the grid has no visible goods list.
            if (this.quoteGrid1.VisibleGoods == null || this.quoteGrid1.VisibleGoods.Count < 0)
                return;
            // Only goods already in the grid are refreshed. The list index is mapped to a row
            // handle because sorting can make the two differ.
            int index = this.quoteGrid1.VisibleGoods.IndexOf(e.Goods);
            // For example, goods at index 2 of VisibleGoods map through GetRowHandle(2) to the
            // handle of the row that RefreshRow repaints.
            if (index > -1)
                this.quoteGrid1.RefreshRow(this.quoteGrid1.GetRowHandle(index));
        }
        /// <summary>
        /// 更新成交行情
        /// </summary>
        /// <param name="e"></param>
        public void UpdateLastTik(UpdateLastTikEventArgs e)
        {
            // One event can carry ticks for several goods. Each is looked up in turn, so a row
            // named by several ticks is refreshed once per tick.
            if (this.quoteGrid1.VisibleGoods == null || this.quoteGrid1.VisibleGoods.Count < 0)
                return;
            int index;
            foreach (LastTikQuote tik in e.QuoteTiks)
            {
                // Here the lookup is by goods Id. Tiks for goods that are not in the grid are
                // skipped.
                index = this.quoteGrid1.VisibleGoods.IndexOf(tik.Goods.Id);
                if (index > -1)
                    this.quoteGrid1.RefreshRow(this.quoteGrid1.GetRowHandle(index));
            }
        }

        private void comboBox1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the glyph button raises RelevanceDetailOpen. The combo button just opens the
            // drop-down.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)
            {
                // The as cast yields null for an item that is not a RelevanceExpress, and then no
                // event is raised.
                CommonControl.Quote.RelevanceExpress express = this.comboBox1.SelectedItem as CommonControl.Quote.RelevanceExpress;
                if (express != null && Events[relevanceDetailOpen] != null)
                    ((EventHandler<CommonControl.Quote.RelevanceExpress>)Events[relevanceDetailOpen])(this, express);
            }
        }

        private void comboBox1_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
        }

        /// <summary>
        /// Raised again with this control as sender. VisibleNews then reports the new count.
        /// </summary>
        private void newsList1_VisibleItemCountChanged(object sender, EventArgs e)
        {
            if (Events[visibleNewsCountChanged] != null)
                ((EventHandler)Events[visibleNewsCountChanged])(this, e);
        }

        private void panel1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // The list is cleared first, so a tab whose news fails the goods check in ChangeNews
            // shows nothing instead of the previous tab's items.
            this.newsList1.Items = null;
            // Page is null when no page is selected, and then the list stays empty.
            if (e.Page != null)
            {
                NewsKind kind = (NewsKind)e.Page.Tag;
                ChangeNews(kind);
            }
        }

        /// <summary>
        /// Draws the same red top-edge line as panel3_Paint, using float points, above the tab
        /// strip and the More link.
        /// </summary>
        private void panel4_Paint(object sender, PaintEventArgs e)
        {
            //绘制线条
            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(panel4.Width, 0);
            e.Graphics.DrawLine(pen, p1, p2);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The default is -1. The CompanyFinance tab passes 0, and the Nominal tab uses the
            // goods-independent request.
            int expert = -1;
            Uri url = null;
            if (this.panel1.SelectedTabPage != null)
            {
                NewsKind kind = (NewsKind)this.panel1.SelectedTabPage.Tag;
                if (kind == NewsKind.CompanyFinance)
                    expert = 0;
                if (kind == NewsKind.Nominal)
                {
                    url = NewsRelevanceExpress.GetMoreNews(1);
                }
                else
                {
                    // For example, the Company tab calls GetMoreNews(Goods, -1) and the
                    // CompanyFinance tab calls GetMoreNews(Goods, 0).
                    url = NewsRelevanceExpress.GetMoreNews(this.Goods, expert);
                }
            }
            // With no tab selected, url stays null and no event is raised.
            if (Events[urlClick] != null && url != null)
                ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));

        }

        /// <summary>
        /// Each forwarder calls the matching On method, so the event is raised by this control with
        /// the child control's arguments.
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
            this.OnGotFocus(e);
        }
        private void Control_MouseCaptureChanged(object sender, EventArgs e)
        {
            this.OnMouseCaptureChanged(e);
        }

        private void Control_MouseClick(object sender, MouseEventArgs e)
        {
            this.OnMouseClick(e);
        }

        private void Control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.OnMouseDoubleClick(e);
        }

        private void Control_DoubleClick(object sender, EventArgs e)
        {
            this.OnDoubleClick(e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void newsList1_NewsTitleClick(object sender, EventArgs e)
        {
            if (SelectedNewsLine != null)
            {
                // The article address is built from the selected line's category and id together
                // with the current goods.
                Uri url = NewsRelevanceExpress.GetNewsUrlById(this.SelectedNewsLine.Category, Goods, this.SelectedNewsLine.Id);

                if (Events[urlClick] != null && url != null)
                    ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        /// <summary>
        /// Builds the category listing address from the selected line's Category and Code alone,
        /// without the current goods.
        /// </summary>
        private void newsList1_NewsKindClick(object sender, EventArgs e)
        {
            if (SelectedNewsLine != null)
            {
                Uri url = NewsRelevanceExpress.GetKindNews(SelectedNewsLine.Category, SelectedNewsLine.Code);
                if (Events[urlClick] != null && url != null)
                    ((EventHandler<UriEventArgs>)Events[urlClick])(this, new UriEventArgs(url));
            }
        }

        /// <summary>
        /// Holds the expanded height. Zero means no height has been recorded yet.
        /// </summary>
        int height = 0;
        /// <summary>
        /// 设置隐藏状态
        /// </summary>
        /// <param name="state">是否隐藏</param>
        public void SetState(bool state)
        {
            // height keeps the expanded height, and the first call records the current height. For
            // example, a 254-pixel strip collapses to MinimumSize.Height (19) and expands back to
            // 254.
            if (height == 0)
                height = this.Height;
            if (state)
            {
                // The height is saved again before collapsing, so a resize made while expanded is
                // what gets restored.
                height = this.Height;
                this.Height = this.MinimumSize.Height;
                // buttonEdit1_ButtonClick reads a Tag of true to expand on the next click. The
                // caption switches to the show text.
                buttonEdit1.Properties.Buttons[0].Tag = true;
                buttonEdit1.Properties.Buttons[0].Caption = "显示";
                // The state is written to the application options so it persists beyond this
                // control.
                ApplicationOptions.Default.QuoteView.RelevancePanelState = state;
            }
            else
            {
                // Restores the height saved before the last collapse. If the control was never
                // collapsed, it restores the height recorded at the first call.
                this.Height = height;
                buttonEdit1.Properties.Buttons[0].Tag = false;
                buttonEdit1.Properties.Buttons[0].Caption = "隐藏";
                ApplicationOptions.Default.QuoteView.RelevancePanelState = state;
            }
        }
        /// <summary>
        /// 清除新闻
        /// </summary>
        public void NewsClear()
        {
            // Callers may be on a worker thread, so the work is marshalled to the UI thread once a
            // handle exists. Invoke blocks until NewsRemoveAll finishes.
            if (this.IsHandleCreated && this.InvokeRequired)
                this.Invoke(new MethodInvoker(NewsRemoveAll));
            else
                NewsRemoveAll();
        }

        /// <summary>
        /// Only the view is cleared and m_News is kept. The next ResponseNews makes every tab with
        /// stored news visible again.
        /// </summary>
        private void NewsRemoveAll()
        {
            newsList1.Items = null;
            pageNew.PageVisible = false;
            pageFinance.PageVisible = false;
            pageCompany.PageVisible = false;
            pageNominalGold.PageVisible = false;
        }
        /// <summary>
        /// 响应新闻消息
        /// </summary>
        /// <param name="news">新闻</param>
        public void ResponseNews(QuoteNews news)
        {
            // News comes on a worker thread: the map is read and replaced on the UI thread, so it
            // is written there too.
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                // The method re-enters itself on the UI thread and returns, so everything after
                // this point runs only there.
                this.Invoke(new MethodInvoker(delegate { ResponseNews(news); }));
                return;
            }
            if (m_News != null)
            {
                // Only the latest news of each kind is kept, and a newer message replaces the
                // older one.
                if (this.m_News.ContainsKey(news.Kind))
                {
                    this.m_News[news.Kind] = news;
                }
                else
                    this.m_News.Add(news.Kind, news);
                // The dictionary update and the UI refresh both run on the UI thread.
                if (this.IsHandleCreated && this.InvokeRequired)
                    this.Invoke(new MethodInvoker(OnNewsChanged));
                else
                    OnNewsChanged();
            }
        }
        #region 组件设计器生成的代码
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The pen is created only outside design mode, so it can be null here.
            if (pen != null)
                pen.Dispose();
            // components holds designer-created components. The child controls are disposed by
            // base.Dispose through the Controls collection.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 该方法不能由 编辑器 修改。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.comboBox1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.buttonEdit1 = new DevExpress.XtraEditors.ButtonEdit();
            this.quoteGrid1 = new Zalrilia.Apis.CommonControl.Quote.QuoteGrid();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.newsList1 = new NewsList(this.components);
            this.panel1 = new DevExpress.XtraTab.XtraTabControl();
            this.pageCompany = new DevExpress.XtraTab.XtraTabPage();
            this.pageNew = new DevExpress.XtraTab.XtraTabPage();
            this.pageFinance = new DevExpress.XtraTab.XtraTabPage();
            this.pageNominalGold = new DevExpress.XtraTab.XtraTabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.quoteGrid1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel2.Location = new System.Drawing.Point(349, 0);
            this.panel2.MaximumSize = new System.Drawing.Size(300, 99999);
            this.panel2.MinimumSize = new System.Drawing.Size(28, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(270, 254);
            this.panel2.TabIndex = 4;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.comboBox1);
            this.panel3.Controls.Add(this.buttonEdit1);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 234);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(270, 20);
            this.panel3.TabIndex = 7;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.comboBox1.Location = new System.Drawing.Point(0, 1);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.comboBox1.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.comboBox1.Properties.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.comboBox1.Properties.Appearance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.comboBox1.Properties.Appearance.Options.UseBackColor = true;
            this.comboBox1.Properties.Appearance.Options.UseFont = true;
            this.comboBox1.Properties.Appearance.Options.UseForeColor = true;
            serializableAppearanceObject1.BackColor = System.Drawing.Color.Black;
            serializableAppearanceObject1.BorderColor = System.Drawing.Color.Black;
            serializableAppearanceObject1.Font = new System.Drawing.Font("宋体", 9F);
            serializableAppearanceObject1.ForeColor = System.Drawing.Color.Red;
            serializableAppearanceObject1.Options.UseBackColor = true;
            serializableAppearanceObject1.Options.UseBorderColor = true;
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            serializableAppearanceObject2.BackColor = System.Drawing.Color.Black;
            serializableAppearanceObject2.BorderColor = System.Drawing.Color.Black;
            serializableAppearanceObject2.Font = new System.Drawing.Font("宋体", 9F);
            serializableAppearanceObject2.ForeColor = System.Drawing.Color.Red;
            serializableAppearanceObject2.Options.UseBackColor = true;
            serializableAppearanceObject2.Options.UseBorderColor = true;
            serializableAppearanceObject2.Options.UseFont = true;
            serializableAppearanceObject2.Options.UseForeColor = true;
            this.comboBox1.Properties.AppearanceDropDown.BackColor = System.Drawing.Color.Black;
            this.comboBox1.Properties.AppearanceDropDown.BorderColor = System.Drawing.Color.Black;
            this.comboBox1.Properties.AppearanceDropDown.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.comboBox1.Properties.AppearanceDropDown.Options.UseBackColor = true;
            this.comboBox1.Properties.AppearanceDropDown.Options.UseBorderColor = true;
            this.comboBox1.Properties.AppearanceDropDown.Options.UseForeColor = true;
            this.comboBox1.Properties.AppearanceFocused.BackColor = System.Drawing.Color.Black;
            this.comboBox1.Properties.AppearanceFocused.BorderColor = System.Drawing.Color.Black;
            this.comboBox1.Properties.AppearanceFocused.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.comboBox1.Properties.AppearanceFocused.Options.UseBackColor = true;
            this.comboBox1.Properties.AppearanceFocused.Options.UseBorderColor = true;
            this.comboBox1.Properties.AppearanceFocused.Options.UseForeColor = true;
            this.comboBox1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.comboBox1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "", -1, true, true, false, DevExpress.Utils.HorzAlignment.Center, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "详细", 45, true, true, false, DevExpress.Utils.HorzAlignment.Center, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2)});
            this.comboBox1.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.comboBox1.Properties.CloseUpKey = new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None);
            this.comboBox1.Properties.DropDownRows = 9;
            this.comboBox1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.comboBox1.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.comboBox1.Properties.SelectedValueChanged += new System.EventHandler(this.comboBox1_SelectedValueChanged);
            this.comboBox1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBox1.Size = new System.Drawing.Size(242, 18);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.comboBox1_ButtonClick);
            this.comboBox1.Closed += new DevExpress.XtraEditors.Controls.ClosedEventHandler(this.comboBox1_Closed);
            // 
            // buttonEdit1
            // 
            this.buttonEdit1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEdit1.Location = new System.Drawing.Point(238, 1);
            this.buttonEdit1.Name = "buttonEdit1";
            this.buttonEdit1.Properties.Appearance.BackColor = System.Drawing.Color.Black;
            this.buttonEdit1.Properties.Appearance.Font = new System.Drawing.Font("宋体", 9F);
            this.buttonEdit1.Properties.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.buttonEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.buttonEdit1.Properties.Appearance.Options.UseFont = true;
            this.buttonEdit1.Properties.Appearance.Options.UseForeColor = true;
            this.buttonEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            serializableAppearanceObject3.BackColor = System.Drawing.Color.Black;
            serializableAppearanceObject3.BorderColor = System.Drawing.Color.Black;
            serializableAppearanceObject3.Font = new System.Drawing.Font("宋体", 9F);
            serializableAppearanceObject3.ForeColor = System.Drawing.Color.Red;
            serializableAppearanceObject3.Options.UseBackColor = true;
            serializableAppearanceObject3.Options.UseBorderColor = true;
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject3.Options.UseForeColor = true;
            serializableAppearanceObject3.Options.UseTextOptions = true;
            serializableAppearanceObject3.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            serializableAppearanceObject3.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            serializableAppearanceObject3.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.buttonEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "隐藏", -1, true, true, false, DevExpress.Utils.HorzAlignment.Center, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", false)});
            this.buttonEdit1.Properties.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.buttonEdit1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.buttonEdit1.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.buttonEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.buttonEdit1.Size = new System.Drawing.Size(32, 18);
            this.buttonEdit1.TabIndex = 6;
            this.buttonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEdit1_ButtonClick);
            // 
            // quoteGrid1
            // 
            this.quoteGrid1.BackColor = System.Drawing.Color.Black;
            this.quoteGrid1.ColumnIndicatorText = null;
            this.quoteGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.quoteGrid1.Filter = null;
            this.quoteGrid1.FocusedRowHandle = -999999;
            this.quoteGrid1.FontStyle = Zalrilia.Apis.CommonControl.Quote.QuoteGridFontStyle.Normal;
            this.quoteGrid1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.quoteGrid1.GoodsRows = null;
            this.quoteGrid1.Location = new System.Drawing.Point(0, 0);
            this.quoteGrid1.Name = "quoteGrid1";
            this.quoteGrid1.ShowIndicator = false;
            this.quoteGrid1.Size = new System.Drawing.Size(270, 254);
            this.quoteGrid1.TabIndex = 1;
            this.quoteGrid1.CustomDrawCell += new System.EventHandler<Zalrilia.Apis.CommonControl.Quote.CustomDrawCellEventArgs>(this.quoteGrid1_CustomDrawCell);
            this.quoteGrid1.FocusedRowOpen += new EventHandler(this.quoteGrid1_FocusedRowOpen);
            this.quoteGrid1.VisibleGoodsChanged += new EventHandler(this.quoteGrid1_VisibleGoodsChanged);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = System.Drawing.Color.Red;
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(348, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(1, 254);
            this.splitter1.TabIndex = 5;
            this.splitter1.TabStop = false;
            // 
            // newsList1
            // 
            this.newsList1.BackColor = System.Drawing.Color.Black;
            this.newsList1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.newsList1.DisplayMember = "Title";
            this.newsList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.newsList1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.newsList1.Font = new System.Drawing.Font("宋体", 9.75f);
            this.newsList1.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.newsList1.Goods = null;
            this.newsList1.ItemHeight = 20;
            this.newsList1.Items = null;
            this.newsList1.Location = new System.Drawing.Point(0, 0);
            this.newsList1.Margin = new System.Windows.Forms.Padding(0);
            this.newsList1.Name = "newsList1";
            this.newsList1.Size = new System.Drawing.Size(348, 220);
            this.newsList1.TabIndex = 0;
            this.newsList1.ValueMember = "Id";
            this.newsList1.VisibleItemCountChanged += new EventHandler(this.newsList1_VisibleItemCountChanged);
            this.newsList1.NewsKindClick += new System.EventHandler(this.newsList1_NewsKindClick);
            this.newsList1.NewsTitleClick += new System.EventHandler(this.newsList1_NewsTitleClick);
            // 
            // panel1
            // 
            this.panel1.Appearance.BackColor = System.Drawing.Color.Black;
            this.panel1.Appearance.BorderColor = System.Drawing.Color.Red;
            this.panel1.Appearance.Font = new System.Drawing.Font("宋体", 9.75f);
            this.panel1.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Appearance.Options.UseBackColor = true;
            this.panel1.Appearance.Options.UseBorderColor = true;
            this.panel1.Appearance.Options.UseFont = true;
            this.panel1.Appearance.Options.UseForeColor = true;
            this.panel1.AppearancePage.Header.BackColor = System.Drawing.Color.Black;
            this.panel1.AppearancePage.Header.BorderColor = System.Drawing.Color.Red;
            this.panel1.AppearancePage.Header.Font = new System.Drawing.Font("宋体", 9.75f);
            this.panel1.AppearancePage.Header.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.AppearancePage.Header.Options.UseBackColor = true;
            this.panel1.AppearancePage.Header.Options.UseBorderColor = true;
            this.panel1.AppearancePage.Header.Options.UseFont = true;
            this.panel1.AppearancePage.Header.Options.UseForeColor = true;
            this.panel1.AppearancePage.HeaderActive.BackColor = System.Drawing.Color.Black;
            this.panel1.AppearancePage.HeaderActive.BorderColor = System.Drawing.Color.Red;
            this.panel1.AppearancePage.HeaderActive.Font = new System.Drawing.Font("宋体", 9.75f, System.Drawing.FontStyle.Bold);
            this.panel1.AppearancePage.HeaderActive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.panel1.AppearancePage.HeaderActive.Options.UseBackColor = true;
            this.panel1.AppearancePage.HeaderActive.Options.UseBorderColor = true;
            this.panel1.AppearancePage.HeaderActive.Options.UseFont = true;
            this.panel1.AppearancePage.HeaderActive.Options.UseForeColor = true;
            this.panel1.AppearancePage.HeaderDisabled.Font = new System.Drawing.Font("宋体", 9.75f);
            this.panel1.AppearancePage.HeaderDisabled.Options.UseFont = true;
            this.panel1.AppearancePage.PageClient.BackColor = System.Drawing.Color.Black;
            this.panel1.AppearancePage.PageClient.BorderColor = System.Drawing.Color.Transparent;
            this.panel1.AppearancePage.PageClient.Font = new System.Drawing.Font("宋体", 9.75f);
            this.panel1.AppearancePage.PageClient.Options.UseBackColor = true;
            this.panel1.AppearancePage.PageClient.Options.UseBorderColor = true;
            this.panel1.AppearancePage.PageClient.Options.UseFont = true;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panel1.LookAndFeel.UseWindowsXPTheme = true;
            this.panel1.Name = "panel1";
            this.panel1.PaintStyleName = "PropertyView";
            this.panel1.SelectedTabPage = this.pageCompany;
            this.panel1.Size = new System.Drawing.Size(293, 20);
            this.panel1.TabIndex = 0;
            this.panel1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageNew,
            this.pageCompany,
            this.pageFinance,
            this.pageNominalGold});
            this.panel1.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.panel1_SelectedPageChanged);
            // 
            // pageCompany
            // 
            this.pageCompany.Name = "pageCompany";
            this.pageCompany.PageVisible = false;
            this.pageCompany.Size = new System.Drawing.Size(291, 0);
            this.pageCompany.Text = "公司新闻";
            // 
            // pageNew
            // 
            this.pageNew.Name = "pageNew";
            this.pageNew.PageVisible = false;
            this.pageNew.Size = new System.Drawing.Size(291, -1);
            this.pageNew.Text = "最新新闻";
            // 
            // pageFinance
            // 
            this.pageFinance.Name = "pageFinance";
            this.pageFinance.PageVisible = false;
            this.pageFinance.Size = new System.Drawing.Size(291, -1);
            this.pageFinance.Text = "财经新闻";
            // 
            // pageNominalGold
            // 
            this.pageNominalGold.Name = "pageNominalGold";
            this.pageNominalGold.PageVisible = false;
            this.pageNominalGold.Size = new System.Drawing.Size(291, -1);
            this.pageNominalGold.Text = "会员金评";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel1);
            this.panel4.Controls.Add(this.linkLabel1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 234);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(348, 20);
            this.panel4.TabIndex = 8;
            this.panel4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel4_Paint);
            // 
            // linkLabel1
            // 
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.linkLabel1.Font = new System.Drawing.Font("宋体", 9F);
            this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(2)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.linkLabel1.Location = new System.Drawing.Point(293, 0);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(55, (int)(20f * ApplicationParamater.ScaleUI.Y));
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "更多...";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // QuoteNewsRelevance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.newsList1);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.MinimumSize = new System.Drawing.Size(0, 19);
            this.Name = "QuoteNewsRelevance";
            this.Size = new System.Drawing.Size(619, 254);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// components is also handed to the NewsList constructor. panel2 holds quoteGrid1 and
        /// panel3, which holds the combo and the hide button. panel4 is the bottom strip with the
        /// tab control panel1 and the More link.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private NewsList newsList1;
        private Zalrilia.Apis.CommonControl.Quote.QuoteGrid quoteGrid1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// The combo has two buttons. The Combo button opens the drop-down, and the Glyph button
        /// raises RelevanceDetailOpen.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBox1;
        private System.Windows.Forms.Splitter splitter1;
        private DevExpress.XtraTab.XtraTabControl panel1;
        private DevExpress.XtraTab.XtraTabPage pageCompany;
        private DevExpress.XtraTab.XtraTabPage pageFinance;
        /// <summary>
        /// The Tag and Caption of this control's only button record the collapsed state that
        /// SetState writes.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit buttonEdit1;
        private System.Windows.Forms.Panel panel3;
        private DevExpress.XtraTab.XtraTabPage pageNew;
        private DevExpress.XtraTab.XtraTabPage pageNominalGold;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        #endregion

    }
}
