/*
 * Shows two broker queues side by side for one quote: the bid side's tiers go in the left table
 * and the ask side's in the right. Setting Goods, or a tick for the same goods, calls
 * OnGoodsChanged. It moves to the UI thread, hides every row through QuoteClear, then refills rows
 * from the goods' tiered BidBroker and AskBroker lookups, putting a "rank" separator row before
 * each tier after the first. Each filled side records its pixel height, and ChangeHeight sizes the
 * panel to the taller side before a repaint. When painting, separator rows get a gradient and a
 * label; a left click on a broker row shows that broker's name in a tooltip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Zalrilia.Apis.Data;
using System.Reflection;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 委买委卖信息
    /// </summary>
    public class PriceBrokerOrder :
        UserControl ,
        IQuoteGoodsUpdateTik
    {
        /// <summary>
        /// The two SetStyle calls come before InitializeComponent, so the child tables are created
        /// on a control that already paints itself.
        /// </summary>
        public PriceBrokerOrder()
        {
            // All painting goes through the control's own double-buffered paint, and a resize
            // repaints the whole panel.
            SetStyle(
               ControlStyles.AllPaintingInWmPaint |
               ControlStyles.OptimizedDoubleBuffer |
               ControlStyles.ResizeRedraw |
               ControlStyles.UserMouse |
               ControlStyles.UserPaint,
               true
               );
            // The panel takes no focus and does not act as a container for tab navigation.
            SetStyle(
                ControlStyles.ContainerControl |
                ControlStyles.Selectable,
                false
                );

            // This must run before PriceColorInit, which reads and changes the columns this call
            // creates; calling them in the other order would fail on the empty column collections.
            InitializeComponent();

            PriceColorInit();
        }

        /// <summary>
        /// 报价颜色初始化
        /// </summary>
        private void PriceColorInit()
        {
            // Column 0 holds broker codes and column 1 broker abbreviations, as OnGoodsChanged
            // fills them. Each gets the normal colour, with the value font for codes and the head
            // font for names.
            textTableView1.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[0].Appearance.Font = PriceSources.RowValueFont;
            textTableView1.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[1].Appearance.Font = PriceSources.RowHeadFont;

            // The ask table gets the same styling as the bid table, so both sides look alike.
            textTableView3.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView3.Columns[0].Appearance.Font = PriceSources.RowValueFont;
            textTableView3.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView3.Columns[1].Appearance.Font = PriceSources.RowHeadFont;

            // The separator label is drawn in the hot-track colour, apart from the normal colour
            // of broker rows.
            textBrush = new SolidBrush(PriceSources.DefaultColor.HotTrack);
            // The shared GenericDefault format is cloned so that setting alignment and trimming
            // does not alter it for other users.
            textFormat = (StringFormat)StringFormat.GenericDefault.Clone();
            // This copies the separator label's layout from the broker-code column, so both render
            // alike.
            textFormat.LineAlignment = textTableView1.Columns[0].Appearance.VAlignment;
            // The format is read from the bid table only, and textTableView_CustomDrawRow uses it
            // for separator labels in both tables.
            textFormat.Alignment = textTableView1.Columns[0].Appearance.HAlignment;
            textFormat.Trimming = textTableView1.Columns[0].Appearance.Trimming;

            // The gradient spans 20 pixels starting at y = 23. The brush repeats this band along
            // the vertical axis, so rows at other offsets get a shifted slice of it.
            rankBrush = new LinearGradientBrush(
                new Rectangle(0, 23, 1, 20),
                Color.DimGray,
                Color.Transparent,
                LinearGradientMode.Vertical
                );
        }
        /// <summary>
        /// These three GDI objects are made once in PriceColorInit, shared by both tables' draw
        /// handler and released in Dispose.
        /// </summary>
        LinearGradientBrush rankBrush;
        SolidBrush textBrush;
        StringFormat textFormat;


        /// <summary>
        /// Backing field for Goods. OnGoodsChanged and both tick handlers read it to decide what to
        /// show.
        /// </summary>
        QuoteGoods m_Goods;

        /// <summary>
        /// Set at the start of each side's rebuild in OnGoodsChanged and read only by the loops
        /// that follow.
        /// </summary>
        BrokerOrderRank lastBidBroker;
        BrokerOrderRank lastAskBroker;

        /// <summary>
        /// Scratch total shared by both sides: it is reset to each table's caption height before
        /// that side's loop, then copied into LeftHeight or RightHeight.
        /// </summary>
        int height;

        /// <summary>
        /// Pixel heights of the bid and ask sides, combined by ChangeHeight.
        /// </summary>
        int LeftHeight;
        int RightHeight;

        /// <summary>
        /// Unscaled row height, shared by every instance; it matches the 20-pixel rows built by
        /// InitializeComponent.
        /// </summary>
        static int m_RowHeight = 20;
        protected int RowHeight
        {
            get
            {
                // The base 20 pixels is scaled by the UI factor and truncated. For example, a
                // factor of 1.25 gives 25, and 1.33 gives 26.
                return (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y);
            }
        }


        /// <summary>
        /// Null is the designer default, so the designer does not serialize the property while it
        /// is unset.
        /// </summary>
        [DefaultValue(null)]
        public QuoteGoods Goods
        {
            get { return m_Goods; }
            set
            {
                // The new goods is compared with the previous one before the field is assigned, so
                // the category branch runs when the goods changes. OnGoodsChanged runs on every
                // set, including null, which only clears the tables.
                if (value != null && !value.Equals(m_Goods))
                {
                    // The category is stored before m_Goods is replaced, so OnQuoteCategoryChanged
                    // runs while the old goods is still in place.
                    this.m_QuoteCategory = value.Category;
                    this.OnQuoteCategoryChanged();
                }
                m_Goods = value;
                this.OnGoodsChanged();
            }
        }

        //附上一个清除Grid报价数据方法
        public void QuoteClear()
        {
            // Every one of the 40 rows is reset, not just the rows the last rebuild filled,
            // because the filled count is not kept.
            foreach (TextTableViewRow row in this.textTableView1.Rows)
            {
                // A height of 0 hides the row. textTableView_CustomDrawRow also skips zero-height
                // rows, so cleared rows draw nothing.
                row.Height = 0;
                // Clearing the second cell also removes the "rank" marker, so a stale separator
                // cannot be drawn or skipped by a click.
                row.Cells[1].Text = string.Empty;
                row.Cells[0].Text = string.Empty;
            }
            foreach (TextTableViewRow row in this.textTableView3.Rows)
            {
                row.Height = 0;
                row.Cells[1].Text = string.Empty;
                row.Cells[0].Text = string.Empty;
            }
            // Refresh is marshalled only when the handle exists. Before that, InvokeRequired
            // cannot be trusted and the direct call is used.
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                // Invoke waits until the UI thread has finished the repaint before QuoteClear
                // returns.
                this.Invoke((MethodInvoker)this.Refresh);
                return;
            }
            this.Refresh();
        }

        private void OnGoodsChanged()
        {
            // A tick from another thread is marshalled to the UI thread once the handle exists, so
            // rows, cells and headers never change while the tables paint.
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                // Invoke blocks the calling thread until the whole rebuild has run on the UI
                // thread, so the caller sees it finished.
                this.Invoke((MethodInvoker)this.OnGoodsChanged);
                return;
            }
            // Every row is cleared first because the new queue may be shorter than the last one.
            // Any row not refilled below stays hidden.
            this.QuoteClear();
            // With null goods, only QuoteClear's work happens: the column headers keep their last
            // text and the panel height is not changed.
            if (m_Goods != null)
            {
                // The bid price is shown in the header of the name column and coloured against the
                // previous close. The ask table does the same below.
                this.textTableView1.Columns[1].Header.Text = PriceSources.PriceFormat(m_Goods.Bid, m_Goods);
                this.textTableView1.Columns[1].Header.Appearance.HAlignment = StringAlignment.Center;
                this.textTableView1.Columns[1].Header.Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Bid, this.m_Goods.Preclose);

                this.textTableView3.Columns[1].Header.Text = PriceSources.PriceFormat(m_Goods.Ask, m_Goods);
                this.textTableView3.Columns[1].Header.Appearance.HAlignment = StringAlignment.Center;
                this.textTableView3.Columns[1].Header.Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Ask, this.m_Goods.Preclose);


                // One key variable serves both sides. Each tier sets it before the lookup, so the
                // bid side's last value never reaches the ask lookup.
                string rankText = null;

                // A missing bid queue leaves the bid table cleared, but the ask side is still
                // filled.
                if (m_Goods.BidBroker != null)
                {
                    this.lastBidBroker = m_Goods.BidBroker;

                    // The side's height starts at the caption height and grows by RowHeight for
                    // each shown row. For example, at scale 1.5 one separator and four brokers add
                    // 5 × 30 = 150.
                    height = textTableView1.CaptionHeight;


                    // Next free row. For example, tier 0 with two brokers and tier 1 with three
                    // fills rows 0–1 with brokers, row 2 with the "-1s" separator and rows 3–5
                    // with brokers, leaving index at 6.
                    int index = 0;

                    // With a RankCount of 0 no rows are filled and LeftHeight becomes just the
                    // caption height.
                    for (int i = 0; i < lastBidBroker.RankCount; i++)
                    {
                        if (i == 0)
                        {
                            // Tier 0's key is the empty string, so its brokers are looked up with
                            // that key.
                            rankText = string.Empty;
                        }
                        else
                        {
                            // Tier keys are built as minus, tier number, then 's'. For example, i
                            // = 2 gives "-2s". Tier 0 uses the empty string as its key and gets no
                            // separator row, so its brokers start at row 0.
                            rankText = string.Empty + '-' + i + 's';
                            
                            // The literal "rank" in the second cell marks a tier separator row.
                            // textTableView_CustomDrawRow and textTableView_MouseClick both test
                            // for this exact text, so it must be changed in all three places
                            // together.
                            textTableView1.Rows[index].Cells[1].Text = "rank";
                            // The key is also the separator's visible label, drawn by
                            // textTableView_CustomDrawRow from this cell.
                            textTableView1.Rows[index].Cells[0].Text = rankText;
                            // Only rows filled here get a height again. Rows left at 0 stay hidden
                            // and are not drawn.
                            textTableView1.Rows[index].Height = this.RowHeight;

                            this.height += RowHeight;

                            ++index;
                        }

                        // Null brokers are skipped and take no row, so index counts only filled
                        // rows. Every separator and broker must fit in the rows built by
                        // InitializeComponent, which is 40 per table.
                        foreach (Broker broker in lastBidBroker[rankText])
                        {
                            if (broker != null)
                            {
                                // Column 0 must hold the code, since textTableView_MouseClick
                                // reads it back from column 0 to look up the broker.
                                textTableView1.Rows[index].Cells[0].Text = broker.Code;
                                textTableView1.Rows[index].Cells[1].Text = broker.Abbreviation;
                                textTableView1.Rows[index].Height = this.RowHeight;

                                this.height += RowHeight;
                                ++index;
                            }
                        }
                        
                    }

                    // LeftHeight keeps its old value when BidBroker is null, so ChangeHeight then
                    // still uses the last bid height.
                    LeftHeight = height;
                }
                {
                    // A missing ask queue leaves the ask table cleared and RightHeight at its
                    // earlier value.
                    if (m_Goods.AskBroker != null)
                    {
                        this.lastAskBroker = m_Goods.AskBroker;

                        if (lastAskBroker != null)
                        {
                            height = textTableView3.CaptionHeight;
                            int index = 0;

                            // Mirrors the bid loop, with the same row limit of 40 and the same
                            // one-row-per-separator-and-broker rule.
                            for (int j = 0; j < lastAskBroker.RankCount; j++)
                            {
                                if (j == 0)
                                {
                                    rankText = string.Empty;
                                }
                                else
                                {
                                    // This is the ask side's key, with a plus sign. For example, j
                                    // = 3 gives "+3s". It is used both as the lookup key and as
                                    // the separator label.
                                    rankText = string.Empty + '+' + j + 's';

                                    textTableView3.Rows[index].Cells[1].Text = "rank";
                                    textTableView3.Rows[index].Cells[0].Text = rankText;
                                    textTableView3.Rows[index].Height = this.RowHeight;

                                    this.height += RowHeight;
                                    ++index;
                                }

                                // The lookup uses the signed key built above, so tier j of the ask
                                // side is read under "+js".
                                foreach (Broker broker in lastAskBroker[rankText])
                                {
                                    if (broker != null)
                                    {
                                        textTableView3.Rows[index].Cells[0].Text = broker.Code;
                                        textTableView3.Rows[index].Cells[1].Text = broker.Abbreviation;
                                        textTableView3.Rows[index].Height = this.RowHeight;

                                        this.height += RowHeight; ;

                                        ++index;
                                    }
                                }
                            }


                            // Recorded only after both loops finish, so ChangeHeight never sees a
                            // half-built total.
                            RightHeight = height;
                        }

                    }
                    // Height and Refresh touch the window; once the handle exists this method runs
                    // on the UI thread. Before the handle exists, they run directly.
                    if (this.IsHandleCreated && this.InvokeRequired)
                    {
                        // Invoke is synchronous, so the height change is finished before the
                        // repaint below starts.
                        this.Invoke((MethodInvoker)ChangeHeight);
                    }
                    else
                    {
                        ChangeHeight();
                    }

                    if (this.IsHandleCreated && this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)this.Refresh);
                        return;
                    }
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// For example, a bid side of 150 and an ask side of 110 give a panel height of 150; the
        /// shorter table shows empty space below its rows.
        /// </summary>
        private void ChangeHeight()
        {
            // Both tables share one panel, so the panel takes the taller of the two sides.
            this.Height = Math.Max(this.LeftHeight, this.RightHeight);
        }

        private void OnQuoteCategoryChanged()
        {
        }

        private QuoteCategory m_QuoteCategory;

        #region IQuoteGoodsUpdateTik 成员

        /// <summary>
        /// Both tick handlers ignore what the tick carries and rebuild from m_Goods, so any tick
        /// for the shown goods refreshes the whole queue.
        /// </summary>
        public void UpdateLastTik(LastTikQuote lastTik)
        {
            // Only ticks for the displayed goods trigger a full rebuild. Any other goods is
            // ignored.
            if (lastTik.Goods.Equals(this.m_Goods))
            {
                this.OnGoodsChanged();
            }
        }

        /// <summary>
        /// Uses the same rule as UpdateLastTik: only the goods in the tick is compared, and a match
        /// calls OnGoodsChanged.
        /// </summary>
        public void UpdateTik(UpdateTikQuoteEventArgs tik)
        {
            if (tik.Goods.Equals(m_Goods))
            {
                this.OnGoodsChanged();
            }
        }

        #endregion

        /// <summary>
        /// Both tables share this handler, so the sender is cast to find the font of the table
        /// being drawn.
        /// </summary>
        private void textTableView_CustomDrawRow(object sender, TextTableViewCustomDrawRowEventArgs e)
        {
            // Hidden rows, which have height 0 after QuoteClear, and rows with fewer than two
            // cells are left alone.
            if (e.Row != null && e.Row.Height > 0 && e.Row.Cells.Count > 1)
            {
                TextTableView textTableView = (TextTableView)sender;
                if (e.Row.Cells[1].Text == "rank")
                {

                    // The clip bound is copied, so the inset below does not change the bound the
                    // label uses.
                    RectangleF rectangle = e.ClipBound;
                    // The gradient is inset by 3 pixels to leave a gap between separator rows. The
                    // label is still laid out in the full row bound.
                    rectangle.Inflate(-3, -3);

                    // The gradient brush is shared across rows and tables. Its fixed band means
                    // rows at different heights show different slices of the same fade.
                    e.Graphics.FillRectangle(rankBrush, rectangle);
                    e.Graphics.DrawString(e.Row.Cells[0].Text, textTableView.Columns[0].Appearance.Font, textBrush, e.ClipBound, textFormat);
                    // Only separator rows set Handled; broker rows return without touching the
                    // event.
                    e.Handled = true;

                }
            }
        }

        //经纪商信息提示
        private void textTableView_MouseClick(object sender, MouseEventArgs e)
        {
            // Other mouse buttons are ignored and leave any shown tip as it is.
            if (e.Button == MouseButtons.Left)
            {
                TextTableView textTableView = (TextTableView)sender;
                // A new click first removes a tip shown on the clicked table, so clicks on empty
                // space also dismiss it.
                toolTip.Hide(textTableView);

                // The hit test uses the cursor's screen position mapped into the clicked table.
                Point point = textTableView.PointToClient(Cursor.Position);
                TextTableViewHitTestInfo info = textTableView.CalcHitTest(point);
                // Clicks that miss a row, such as on the header, end here with no tip.
                if (info.InRow && info.Row != null && info.Row.Cells.Count > 1)
                {
                    string code = info.Row.Cells[0].Text;
                    // The second cell holds either the broker abbreviation or the "rank" marker,
                    // and only the marker matters here.
                    string rankText = info.Row.Cells[1].Text;

                   
                        // Separator rows carry a tier label, not a broker code, so they must not
                        // be looked up in BrokerManager.
                        if (rankText != "rank")
                        {
                            // The lookup key is the code OnGoodsChanged put in column 0.
                            Broker broker =BrokerManager.Brokers [code ];

                            // Any tip already shown on the panel is hidden before the title
                            // changes, so stale text never appears under the new title.
                            toolTip.Hide(this);

                            // The tip shows the broker's code as its title and the broker's Name
                            // as its body.
                            toolTip.ToolTipTitle = broker.Code;

                            // The tip is raised 60 pixels above the click so it does not cover the
                            // clicked row; the point is the clicked table's, so it is mapped into
                            // the panel the tip is shown on.
                            point.Offset(0, -60);
                            // The tip's own AutoPopDelay is passed as the display time, so it
                            // closes after that delay.
                            toolTip.Show(
                                broker.Name,
                                this,
                                this.PointToClient(textTableView.PointToScreen(point)),
                                toolTip.AutoPopDelay);
                        }
                    

                }


            }
        }
        #region Dispose

        /// <summary>
        /// Releases the container's components and then the drawing objects this class made itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the tooltip, which was created with it in
                // InitializeComponent.
                components.Dispose();
            }
            // The brushes and format are GDI objects created in PriceColorInit. They are released
            // on both the disposing and finalizer paths and then nulled, so a second Dispose is
            // harmless.
            if (textBrush != null)
            {
                textBrush.Dispose();
                textBrush = null;
            }
            if (rankBrush != null)
            {
                rankBrush.Dispose();
                rankBrush = null;
            }
            if (textFormat != null)
            {
                textFormat.Dispose();
                textFormat = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The tooltip is added to this container, so Dispose releases it through components.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A two-column layout at 50 percent each: the bid table is in column 0 and the ask table
        /// in column 1.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The bid table, with 40 rows built up front; OnGoodsChanged reuses them and never adds
        /// rows.
        /// </summary>
        private TextTableView textTableView1;
        /// <summary>
        /// The ask table, also with 40 prebuilt rows, holding the separator and broker rows of the
        /// ask side.
        /// </summary>
        private TextTableView textTableView3;
        private System.Windows.Forms.ToolTip toolTip;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TextTableViewColumn column1 = new TextTableViewColumn();
            TextTableViewColumn column2 = new TextTableViewColumn();
            TextTableViewRow row1 = new TextTableViewRow();
            TextTableViewCell cell1 = new TextTableViewCell();
            TextTableViewCell cell2 = new TextTableViewCell();
            TextTableViewRow row2 = new TextTableViewRow();
            TextTableViewCell cell3 = new TextTableViewCell();
            TextTableViewCell cell4 = new TextTableViewCell();
            TextTableViewRow row3 = new TextTableViewRow();
            TextTableViewCell cell5 = new TextTableViewCell();
            TextTableViewCell cell6 = new TextTableViewCell();
            TextTableViewRow row4 = new TextTableViewRow();
            TextTableViewCell cell7 = new TextTableViewCell();
            TextTableViewCell cell8 = new TextTableViewCell();
            TextTableViewRow row5 = new TextTableViewRow();
            TextTableViewCell cell9 = new TextTableViewCell();
            TextTableViewCell cell10 = new TextTableViewCell();
            TextTableViewRow row6 = new TextTableViewRow();
            TextTableViewCell cell11 = new TextTableViewCell();
            TextTableViewCell cell12 = new TextTableViewCell();
            TextTableViewRow row7 = new TextTableViewRow();
            TextTableViewCell cell13 = new TextTableViewCell();
            TextTableViewCell cell14 = new TextTableViewCell();
            TextTableViewRow row8 = new TextTableViewRow();
            TextTableViewCell cell15 = new TextTableViewCell();
            TextTableViewCell cell16 = new TextTableViewCell();
            TextTableViewRow row9 = new TextTableViewRow();
            TextTableViewCell cell17 = new TextTableViewCell();
            TextTableViewCell cell18 = new TextTableViewCell();
            TextTableViewRow row10 = new TextTableViewRow();
            TextTableViewCell cell19 = new TextTableViewCell();
            TextTableViewCell cell20 = new TextTableViewCell();
            TextTableViewRow row11 = new TextTableViewRow();
            TextTableViewCell cell21 = new TextTableViewCell();
            TextTableViewCell cell22 = new TextTableViewCell();
            TextTableViewRow row12 = new TextTableViewRow();
            TextTableViewCell cell23 = new TextTableViewCell();
            TextTableViewCell cell24 = new TextTableViewCell();
            TextTableViewRow row13 = new TextTableViewRow();
            TextTableViewCell cell25 = new TextTableViewCell();
            TextTableViewCell cell26 = new TextTableViewCell();
            TextTableViewRow row14 = new TextTableViewRow();
            TextTableViewCell cell27 = new TextTableViewCell();
            TextTableViewCell cell28 = new TextTableViewCell();
            TextTableViewRow row15 = new TextTableViewRow();
            TextTableViewCell cell29 = new TextTableViewCell();
            TextTableViewCell cell30 = new TextTableViewCell();
            TextTableViewRow row16 = new TextTableViewRow();
            TextTableViewCell cell31 = new TextTableViewCell();
            TextTableViewCell cell32 = new TextTableViewCell();
            TextTableViewRow row17 = new TextTableViewRow();
            TextTableViewCell cell33 = new TextTableViewCell();
            TextTableViewCell cell34 = new TextTableViewCell();
            TextTableViewRow row18 = new TextTableViewRow();
            TextTableViewCell cell35 = new TextTableViewCell();
            TextTableViewCell cell36 = new TextTableViewCell();
            TextTableViewRow row19 = new TextTableViewRow();
            TextTableViewCell cell37 = new TextTableViewCell();
            TextTableViewCell cell38 = new TextTableViewCell();
            TextTableViewRow row20 = new TextTableViewRow();
            TextTableViewCell cell39 = new TextTableViewCell();
            TextTableViewCell cell40 = new TextTableViewCell();
            TextTableViewRow row21 = new TextTableViewRow();
            TextTableViewCell cell41 = new TextTableViewCell();
            TextTableViewCell cell42 = new TextTableViewCell();
            TextTableViewRow row22 = new TextTableViewRow();
            TextTableViewCell cell43 = new TextTableViewCell();
            TextTableViewCell cell44 = new TextTableViewCell();
            TextTableViewRow row23 = new TextTableViewRow();
            TextTableViewCell cell45 = new TextTableViewCell();
            TextTableViewCell cell46 = new TextTableViewCell();
            TextTableViewRow row24 = new TextTableViewRow();
            TextTableViewCell cell47 = new TextTableViewCell();
            TextTableViewCell cell48 = new TextTableViewCell();
            TextTableViewRow row25 = new TextTableViewRow();
            TextTableViewCell cell49 = new TextTableViewCell();
            TextTableViewCell cell50 = new TextTableViewCell();
            TextTableViewRow row26 = new TextTableViewRow();
            TextTableViewCell cell51 = new TextTableViewCell();
            TextTableViewCell cell52 = new TextTableViewCell();
            TextTableViewRow row27 = new TextTableViewRow();
            TextTableViewCell cell53 = new TextTableViewCell();
            TextTableViewCell cell54 = new TextTableViewCell();
            TextTableViewRow row28 = new TextTableViewRow();
            TextTableViewCell cell55 = new TextTableViewCell();
            TextTableViewCell cell56 = new TextTableViewCell();
            TextTableViewRow row29 = new TextTableViewRow();
            TextTableViewCell cell57 = new TextTableViewCell();
            TextTableViewCell cell58 = new TextTableViewCell();
            TextTableViewRow row30 = new TextTableViewRow();
            TextTableViewCell cell59 = new TextTableViewCell();
            TextTableViewCell cell60 = new TextTableViewCell();
            TextTableViewRow row31 = new TextTableViewRow();
            TextTableViewCell cell61 = new TextTableViewCell();
            TextTableViewCell cell62 = new TextTableViewCell();
            TextTableViewRow row32 = new TextTableViewRow();
            TextTableViewCell cell63 = new TextTableViewCell();
            TextTableViewCell cell64 = new TextTableViewCell();
            TextTableViewRow row33 = new TextTableViewRow();
            TextTableViewCell cell65 = new TextTableViewCell();
            TextTableViewCell cell66 = new TextTableViewCell();
            TextTableViewRow row34 = new TextTableViewRow();
            TextTableViewCell cell67 = new TextTableViewCell();
            TextTableViewCell cell68 = new TextTableViewCell();
            TextTableViewRow row35 = new TextTableViewRow();
            TextTableViewCell cell69 = new TextTableViewCell();
            TextTableViewCell cell70 = new TextTableViewCell();
            TextTableViewRow row36 = new TextTableViewRow();
            TextTableViewCell cell71 = new TextTableViewCell();
            TextTableViewCell cell72 = new TextTableViewCell();
            TextTableViewRow row37 = new TextTableViewRow();
            TextTableViewCell cell73 = new TextTableViewCell();
            TextTableViewCell cell74 = new TextTableViewCell();
            TextTableViewRow row38 = new TextTableViewRow();
            TextTableViewCell cell75 = new TextTableViewCell();
            TextTableViewCell cell76 = new TextTableViewCell();
            TextTableViewRow row39 = new TextTableViewRow();
            TextTableViewCell cell77 = new TextTableViewCell();
            TextTableViewCell cell78 = new TextTableViewCell();
            TextTableViewRow row40 = new TextTableViewRow();
            TextTableViewCell cell79 = new TextTableViewCell();
            TextTableViewCell cell80 = new TextTableViewCell();
            TextTableViewColumn column4 = new TextTableViewColumn();
            TextTableViewColumn column3 = new TextTableViewColumn();
            TextTableViewRow row44 = new TextTableViewRow();
            TextTableViewCell cell85 = new TextTableViewCell();
            TextTableViewCell cell86 = new TextTableViewCell();
            TextTableViewRow row45 = new TextTableViewRow();
            TextTableViewCell cell87 = new TextTableViewCell();
            TextTableViewCell cell88 = new TextTableViewCell();
            TextTableViewRow row46 = new TextTableViewRow();
            TextTableViewCell cell89 = new TextTableViewCell();
            TextTableViewCell cell90 = new TextTableViewCell();
            TextTableViewRow row47 = new TextTableViewRow();
            TextTableViewCell cell91 = new TextTableViewCell();
            TextTableViewCell cell92 = new TextTableViewCell();
            TextTableViewRow row48 = new TextTableViewRow();
            TextTableViewCell cell93 = new TextTableViewCell();
            TextTableViewCell cell94 = new TextTableViewCell();
            TextTableViewRow row49 = new TextTableViewRow();
            TextTableViewCell cell95 = new TextTableViewCell();
            TextTableViewCell cell96 = new TextTableViewCell();
            TextTableViewRow row50 = new TextTableViewRow();
            TextTableViewCell cell97 = new TextTableViewCell();
            TextTableViewCell cell98 = new TextTableViewCell();
            TextTableViewRow row51 = new TextTableViewRow();
            TextTableViewCell cell99 = new TextTableViewCell();
            TextTableViewCell cell100 = new TextTableViewCell();
            TextTableViewRow row52 = new TextTableViewRow();
            TextTableViewCell cell101 = new TextTableViewCell();
            TextTableViewCell cell102 = new TextTableViewCell();
            TextTableViewRow row53 = new TextTableViewRow();
            TextTableViewCell cell103 = new TextTableViewCell();
            TextTableViewCell cell104 = new TextTableViewCell();
            TextTableViewRow row54 = new TextTableViewRow();
            TextTableViewCell cell105 = new TextTableViewCell();
            TextTableViewCell cell106 = new TextTableViewCell();
            TextTableViewRow row55 = new TextTableViewRow();
            TextTableViewCell cell107 = new TextTableViewCell();
            TextTableViewCell cell108 = new TextTableViewCell();
            TextTableViewRow row56 = new TextTableViewRow();
            TextTableViewCell cell109 = new TextTableViewCell();
            TextTableViewCell cell110 = new TextTableViewCell();
            TextTableViewRow row57 = new TextTableViewRow();
            TextTableViewCell cell111 = new TextTableViewCell();
            TextTableViewCell cell112 = new TextTableViewCell();
            TextTableViewRow row58 = new TextTableViewRow();
            TextTableViewCell cell113 = new TextTableViewCell();
            TextTableViewCell cell114 = new TextTableViewCell();
            TextTableViewRow row59 = new TextTableViewRow();
            TextTableViewCell cell115 = new TextTableViewCell();
            TextTableViewCell cell116 = new TextTableViewCell();
            TextTableViewRow row60 = new TextTableViewRow();
            TextTableViewCell cell117 = new TextTableViewCell();
            TextTableViewCell cell118 = new TextTableViewCell();
            TextTableViewRow row61 = new TextTableViewRow();
            TextTableViewCell cell119 = new TextTableViewCell();
            TextTableViewCell cell120 = new TextTableViewCell();
            TextTableViewRow row62 = new TextTableViewRow();
            TextTableViewCell cell121 = new TextTableViewCell();
            TextTableViewCell cell122 = new TextTableViewCell();
            TextTableViewRow row63 = new TextTableViewRow();
            TextTableViewCell cell123 = new TextTableViewCell();
            TextTableViewCell cell124 = new TextTableViewCell();
            TextTableViewRow row64 = new TextTableViewRow();
            TextTableViewCell cell125 = new TextTableViewCell();
            TextTableViewCell cell126 = new TextTableViewCell();
            TextTableViewRow row65 = new TextTableViewRow();
            TextTableViewCell cell127 = new TextTableViewCell();
            TextTableViewCell cell128 = new TextTableViewCell();
            TextTableViewRow row66 = new TextTableViewRow();
            TextTableViewCell cell129 = new TextTableViewCell();
            TextTableViewCell cell130 = new TextTableViewCell();
            TextTableViewRow row67 = new TextTableViewRow();
            TextTableViewCell cell131 = new TextTableViewCell();
            TextTableViewCell cell132 = new TextTableViewCell();
            TextTableViewRow row68 = new TextTableViewRow();
            TextTableViewCell cell133 = new TextTableViewCell();
            TextTableViewCell cell134 = new TextTableViewCell();
            TextTableViewRow row69 = new TextTableViewRow();
            TextTableViewCell cell135 = new TextTableViewCell();
            TextTableViewCell cell136 = new TextTableViewCell();
            TextTableViewRow row70 = new TextTableViewRow();
            TextTableViewCell cell137 = new TextTableViewCell();
            TextTableViewCell cell138 = new TextTableViewCell();
            TextTableViewRow row71 = new TextTableViewRow();
            TextTableViewCell cell139 = new TextTableViewCell();
            TextTableViewCell cell140 = new TextTableViewCell();
            TextTableViewRow row72 = new TextTableViewRow();
            TextTableViewCell cell141 = new TextTableViewCell();
            TextTableViewCell cell142 = new TextTableViewCell();
            TextTableViewRow row73 = new TextTableViewRow();
            TextTableViewCell cell143 = new TextTableViewCell();
            TextTableViewCell cell144 = new TextTableViewCell();
            TextTableViewRow row74 = new TextTableViewRow();
            TextTableViewCell cell145 = new TextTableViewCell();
            TextTableViewCell cell146 = new TextTableViewCell();
            TextTableViewRow row75 = new TextTableViewRow();
            TextTableViewCell cell147 = new TextTableViewCell();
            TextTableViewCell cell148 = new TextTableViewCell();
            TextTableViewRow row76 = new TextTableViewRow();
            TextTableViewCell cell149 = new TextTableViewCell();
            TextTableViewCell cell150 = new TextTableViewCell();
            TextTableViewRow row77 = new TextTableViewRow();
            TextTableViewCell cell151 = new TextTableViewCell();
            TextTableViewCell cell152 = new TextTableViewCell();
            TextTableViewRow row78 = new TextTableViewRow();
            TextTableViewCell cell153 = new TextTableViewCell();
            TextTableViewCell cell154 = new TextTableViewCell();
            TextTableViewRow row79 = new TextTableViewRow();
            TextTableViewCell cell155 = new TextTableViewCell();
            TextTableViewCell cell156 = new TextTableViewCell();
            TextTableViewRow row80 = new TextTableViewRow();
            TextTableViewCell cell157 = new TextTableViewCell();
            TextTableViewCell cell158 = new TextTableViewCell();
            TextTableViewRow row81 = new TextTableViewRow();
            TextTableViewCell cell159 = new TextTableViewCell();
            TextTableViewCell cell160 = new TextTableViewCell();
            TextTableViewRow row82 = new TextTableViewRow();
            TextTableViewCell cell161 = new TextTableViewCell();
            TextTableViewCell cell162 = new TextTableViewCell();
            TextTableViewRow row83 = new TextTableViewRow();
            TextTableViewCell cell163 = new TextTableViewCell();
            TextTableViewCell cell164 = new TextTableViewCell();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.textTableView1 = new TextTableView();
            this.textTableView3 = new TextTableView();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.textTableView1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textTableView3, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(234, 823);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // textTableView1
            // 
            this.textTableView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textTableView1.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView1.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView1.Caption.Text = "买卖";
            column1.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column1.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column1.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column1.Header.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column1.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column1.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column1.Header.Border.Color = System.Drawing.Color.Red;
            column1.Header.Border.Sides = ((BorderSides)((BorderSides.Top | BorderSides.Bottom)));
            column1.Header.Text = "买盘";
            column2.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column2.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column2.Header.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column2.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column2.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column2.Header.Border.Color = System.Drawing.Color.Red;
            column2.Header.Border.Sides = ((BorderSides)((BorderSides.Top | BorderSides.Bottom)));
            column2.Header.Text = "0.0";
            this.textTableView1.Columns.Add(column1);
            this.textTableView1.Columns.Add(column2);
            this.textTableView1.Location = new System.Drawing.Point(0, 0);
            this.textTableView1.Margin = new System.Windows.Forms.Padding(0);
            this.textTableView1.Name = "textTableView1";
            this.textTableView1.RowAutoHeight = false;
            cell1.Text = "";
            row1.Cells.Add(cell1);
            row1.Cells.Add(cell2);
            row1.Height = 20;
            row2.Cells.Add(cell3);
            row2.Cells.Add(cell4);
            row2.Height = 20;
            row3.Cells.Add(cell5);
            row3.Cells.Add(cell6);
            row3.Height = 20;
            row4.Cells.Add(cell7);
            row4.Cells.Add(cell8);
            row4.Height = 20;
            row5.Cells.Add(cell9);
            row5.Cells.Add(cell10);
            row5.Height = 20;
            row6.Cells.Add(cell11);
            row6.Cells.Add(cell12);
            row6.Height = 20;
            row7.Cells.Add(cell13);
            row7.Cells.Add(cell14);
            row7.Height = 20;
            row8.Cells.Add(cell15);
            row8.Cells.Add(cell16);
            row8.Height = 20;
            row9.Cells.Add(cell17);
            row9.Cells.Add(cell18);
            row9.Height = 20;
            row10.Cells.Add(cell19);
            row10.Cells.Add(cell20);
            row10.Height = 20;
            row11.Cells.Add(cell21);
            row11.Cells.Add(cell22);
            row11.Height = 20;
            row12.Cells.Add(cell23);
            row12.Cells.Add(cell24);
            row12.Height = 20;
            row13.Cells.Add(cell25);
            row13.Cells.Add(cell26);
            row13.Height = 20;
            row14.Cells.Add(cell27);
            row14.Cells.Add(cell28);
            row14.Height = 20;
            row15.Cells.Add(cell29);
            row15.Cells.Add(cell30);
            row15.Height = 20;
            row16.Cells.Add(cell31);
            row16.Cells.Add(cell32);
            row16.Height = 20;
            row17.Cells.Add(cell33);
            row17.Cells.Add(cell34);
            row17.Height = 20;
            row18.Cells.Add(cell35);
            row18.Cells.Add(cell36);
            row18.Height = 20;
            row19.Cells.Add(cell37);
            row19.Cells.Add(cell38);
            row19.Height = 20;
            row20.Cells.Add(cell39);
            row20.Cells.Add(cell40);
            row20.Height = 20;
            row21.Cells.Add(cell41);
            row21.Cells.Add(cell42);
            row21.Height = 20;
            row22.Cells.Add(cell43);
            row22.Cells.Add(cell44);
            row22.Height = 20;
            row23.Cells.Add(cell45);
            row23.Cells.Add(cell46);
            row23.Height = 20;
            row24.Cells.Add(cell47);
            row24.Cells.Add(cell48);
            row24.Height = 20;
            row25.Cells.Add(cell49);
            row25.Cells.Add(cell50);
            row25.Height = 20;
            row26.Cells.Add(cell51);
            row26.Cells.Add(cell52);
            row26.Height = 20;
            row27.Cells.Add(cell53);
            row27.Cells.Add(cell54);
            row27.Height = 20;
            row28.Cells.Add(cell55);
            row28.Cells.Add(cell56);
            row28.Height = 20;
            row29.Cells.Add(cell57);
            row29.Cells.Add(cell58);
            row29.Height = 20;
            row30.Cells.Add(cell59);
            row30.Cells.Add(cell60);
            row30.Height = 20;
            row31.Cells.Add(cell61);
            row31.Cells.Add(cell62);
            row31.Height = 20;
            row32.Cells.Add(cell63);
            row32.Cells.Add(cell64);
            row32.Height = 20;
            row33.Cells.Add(cell65);
            row33.Cells.Add(cell66);
            row33.Height = 20;
            row34.Cells.Add(cell67);
            row34.Cells.Add(cell68);
            row34.Height = 20;
            row35.Cells.Add(cell69);
            row35.Cells.Add(cell70);
            row35.Height = 20;
            row36.Cells.Add(cell71);
            row36.Cells.Add(cell72);
            row36.Height = 20;
            row37.Cells.Add(cell73);
            row37.Cells.Add(cell74);
            row37.Height = 20;
            row38.Cells.Add(cell75);
            row38.Cells.Add(cell76);
            row38.Height = 20;
            row39.Cells.Add(cell77);
            row39.Cells.Add(cell78);
            row39.Height = 20;
            cell79.Text = "40";
            row40.Cells.Add(cell79);
            row40.Cells.Add(cell80);
            row40.Height = 20;
            this.textTableView1.Rows.Add(row1);
            this.textTableView1.Rows.Add(row2);
            this.textTableView1.Rows.Add(row3);
            this.textTableView1.Rows.Add(row4);
            this.textTableView1.Rows.Add(row5);
            this.textTableView1.Rows.Add(row6);
            this.textTableView1.Rows.Add(row7);
            this.textTableView1.Rows.Add(row8);
            this.textTableView1.Rows.Add(row9);
            this.textTableView1.Rows.Add(row10);
            this.textTableView1.Rows.Add(row11);
            this.textTableView1.Rows.Add(row12);
            this.textTableView1.Rows.Add(row13);
            this.textTableView1.Rows.Add(row14);
            this.textTableView1.Rows.Add(row15);
            this.textTableView1.Rows.Add(row16);
            this.textTableView1.Rows.Add(row17);
            this.textTableView1.Rows.Add(row18);
            this.textTableView1.Rows.Add(row19);
            this.textTableView1.Rows.Add(row20);
            this.textTableView1.Rows.Add(row21);
            this.textTableView1.Rows.Add(row22);
            this.textTableView1.Rows.Add(row23);
            this.textTableView1.Rows.Add(row24);
            this.textTableView1.Rows.Add(row25);
            this.textTableView1.Rows.Add(row26);
            this.textTableView1.Rows.Add(row27);
            this.textTableView1.Rows.Add(row28);
            this.textTableView1.Rows.Add(row29);
            this.textTableView1.Rows.Add(row30);
            this.textTableView1.Rows.Add(row31);
            this.textTableView1.Rows.Add(row32);
            this.textTableView1.Rows.Add(row33);
            this.textTableView1.Rows.Add(row34);
            this.textTableView1.Rows.Add(row35);
            this.textTableView1.Rows.Add(row36);
            this.textTableView1.Rows.Add(row37);
            this.textTableView1.Rows.Add(row38);
            this.textTableView1.Rows.Add(row39);
            this.textTableView1.Rows.Add(row40);
            this.textTableView1.ShowCaption = false;
            this.textTableView1.ShowHeaders = true;
            this.textTableView1.Size = new System.Drawing.Size(117, 823);
            this.textTableView1.TabIndex = 0;
            this.textTableView1.CustomDrawRow += new System.EventHandler<TextTableViewCustomDrawRowEventArgs>(this.textTableView_CustomDrawRow);
            this.textTableView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textTableView_MouseClick);
            // 
            // textTableView3
            // 
            this.textTableView3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textTableView3.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView3.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            this.textTableView3.Caption.Text = "买卖";
            column4.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column4.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column4.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column4.Header.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column4.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column4.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column4.Header.Border.Color = System.Drawing.Color.Red;
            column4.Header.Border.Sides = ((BorderSides)((BorderSides.Top | BorderSides.Bottom)));
            column4.Header.Text = "卖盘";
            column3.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column3.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column3.Header.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
            column3.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
            column3.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
            column3.Header.Border.Color = System.Drawing.Color.Red;
            column3.Header.Border.Sides = ((BorderSides)((BorderSides.Top | BorderSides.Bottom)));
            column3.Header.Text = "0.0";
            this.textTableView3.Columns.Add(column4);
            this.textTableView3.Columns.Add(column3);
            this.textTableView3.Location = new System.Drawing.Point(117, 0);
            this.textTableView3.Margin = new System.Windows.Forms.Padding(0);
            this.textTableView3.Name = "textTableView3";
            this.textTableView3.RowAutoHeight = false;
            row44.Cells.Add(cell85);
            row44.Cells.Add(cell86);
            row44.Height = 20;
            row45.Cells.Add(cell87);
            row45.Cells.Add(cell88);
            row45.Height = 20;
            row46.Cells.Add(cell89);
            row46.Cells.Add(cell90);
            row46.Height = 20;
            row47.Cells.Add(cell91);
            row47.Cells.Add(cell92);
            row47.Height = 20;
            row48.Cells.Add(cell93);
            row48.Cells.Add(cell94);
            row48.Height = 20;
            row49.Cells.Add(cell95);
            row49.Cells.Add(cell96);
            row49.Height = 20;
            row50.Cells.Add(cell97);
            row50.Cells.Add(cell98);
            row50.Height = 20;
            row51.Cells.Add(cell99);
            row51.Cells.Add(cell100);
            row51.Height = 20;
            row52.Cells.Add(cell101);
            row52.Cells.Add(cell102);
            row52.Height = 20;
            row53.Cells.Add(cell103);
            row53.Cells.Add(cell104);
            row53.Height = 20;
            row54.Cells.Add(cell105);
            row54.Cells.Add(cell106);
            row54.Height = 20;
            row55.Cells.Add(cell107);
            row55.Cells.Add(cell108);
            row55.Height = 20;
            row56.Cells.Add(cell109);
            row56.Cells.Add(cell110);
            row56.Height = 20;
            row57.Cells.Add(cell111);
            row57.Cells.Add(cell112);
            row57.Height = 20;
            row58.Cells.Add(cell113);
            row58.Cells.Add(cell114);
            row58.Height = 20;
            row59.Cells.Add(cell115);
            row59.Cells.Add(cell116);
            row59.Height = 20;
            row60.Cells.Add(cell117);
            row60.Cells.Add(cell118);
            row60.Height = 20;
            row61.Cells.Add(cell119);
            row61.Cells.Add(cell120);
            row61.Height = 20;
            row62.Cells.Add(cell121);
            row62.Cells.Add(cell122);
            row62.Height = 20;
            row63.Cells.Add(cell123);
            row63.Cells.Add(cell124);
            row63.Height = 20;
            row64.Cells.Add(cell125);
            row64.Cells.Add(cell126);
            row64.Height = 20;
            row65.Cells.Add(cell127);
            row65.Cells.Add(cell128);
            row65.Height = 20;
            row66.Cells.Add(cell129);
            row66.Cells.Add(cell130);
            row66.Height = 20;
            row67.Cells.Add(cell131);
            row67.Cells.Add(cell132);
            row67.Height = 20;
            row68.Cells.Add(cell133);
            row68.Cells.Add(cell134);
            row68.Height = 20;
            row69.Cells.Add(cell135);
            row69.Cells.Add(cell136);
            row69.Height = 20;
            row70.Cells.Add(cell137);
            row70.Cells.Add(cell138);
            row70.Height = 20;
            row71.Cells.Add(cell139);
            row71.Cells.Add(cell140);
            row71.Height = 20;
            row72.Cells.Add(cell141);
            row72.Cells.Add(cell142);
            row72.Height = 20;
            row73.Cells.Add(cell143);
            row73.Cells.Add(cell144);
            row73.Height = 20;
            row74.Cells.Add(cell145);
            row74.Cells.Add(cell146);
            row74.Height = 20;
            row75.Cells.Add(cell147);
            row75.Cells.Add(cell148);
            row75.Height = 20;
            row76.Cells.Add(cell149);
            row76.Cells.Add(cell150);
            row76.Height = 20;
            row77.Cells.Add(cell151);
            row77.Cells.Add(cell152);
            row77.Height = 20;
            row78.Cells.Add(cell153);
            row78.Cells.Add(cell154);
            row78.Height = 20;
            row79.Cells.Add(cell155);
            row79.Cells.Add(cell156);
            row79.Height = 20;
            row80.Cells.Add(cell157);
            row80.Cells.Add(cell158);
            row80.Height = 20;
            row81.Cells.Add(cell159);
            row81.Cells.Add(cell160);
            row81.Height = 20;
            row82.Cells.Add(cell161);
            row82.Cells.Add(cell162);
            row82.Height = 20;
            cell163.Text = "40";
            row83.Cells.Add(cell163);
            row83.Cells.Add(cell164);
            row83.Height = 20;
            this.textTableView3.Rows.Add(row44);
            this.textTableView3.Rows.Add(row45);
            this.textTableView3.Rows.Add(row46);
            this.textTableView3.Rows.Add(row47);
            this.textTableView3.Rows.Add(row48);
            this.textTableView3.Rows.Add(row49);
            this.textTableView3.Rows.Add(row50);
            this.textTableView3.Rows.Add(row51);
            this.textTableView3.Rows.Add(row52);
            this.textTableView3.Rows.Add(row53);
            this.textTableView3.Rows.Add(row54);
            this.textTableView3.Rows.Add(row55);
            this.textTableView3.Rows.Add(row56);
            this.textTableView3.Rows.Add(row57);
            this.textTableView3.Rows.Add(row58);
            this.textTableView3.Rows.Add(row59);
            this.textTableView3.Rows.Add(row60);
            this.textTableView3.Rows.Add(row61);
            this.textTableView3.Rows.Add(row62);
            this.textTableView3.Rows.Add(row63);
            this.textTableView3.Rows.Add(row64);
            this.textTableView3.Rows.Add(row65);
            this.textTableView3.Rows.Add(row66);
            this.textTableView3.Rows.Add(row67);
            this.textTableView3.Rows.Add(row68);
            this.textTableView3.Rows.Add(row69);
            this.textTableView3.Rows.Add(row70);
            this.textTableView3.Rows.Add(row71);
            this.textTableView3.Rows.Add(row72);
            this.textTableView3.Rows.Add(row73);
            this.textTableView3.Rows.Add(row74);
            this.textTableView3.Rows.Add(row75);
            this.textTableView3.Rows.Add(row76);
            this.textTableView3.Rows.Add(row77);
            this.textTableView3.Rows.Add(row78);
            this.textTableView3.Rows.Add(row79);
            this.textTableView3.Rows.Add(row80);
            this.textTableView3.Rows.Add(row81);
            this.textTableView3.Rows.Add(row82);
            this.textTableView3.Rows.Add(row83);
            this.textTableView3.ShowCaption = false;
            this.textTableView3.ShowHeaders = true;
            this.textTableView3.Size = new System.Drawing.Size(117, 823);
            this.textTableView3.TabIndex = 1;
            this.textTableView3.CustomDrawRow += new System.EventHandler<TextTableViewCustomDrawRowEventArgs>(this.textTableView_CustomDrawRow);
            this.textTableView3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textTableView_MouseClick);
            // 
            // PriceBrokerOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PriceBrokerOrder";
            this.Size = new System.Drawing.Size(234, 823);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion


    }
}
