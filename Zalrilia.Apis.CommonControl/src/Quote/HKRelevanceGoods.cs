/*
 * Shows buttons for instruments related to one quoted instrument, in three rows: an underlying or
 * same-sector row, a call row and a put row. Setting Goods runs OnGoodsChanged, which queries
 * QuoteCategoryManager with filter strings built from the instrument, sorts related rows into call
 * and put lists by the Direction in the warrant cache, and hands each list to LayoutLabel.
 * LayoutLabel places buttons on a grid sized by ItemSize and stores a Goods in each button's Tag,
 * and ReLayoutLabel moves them back onto that grid when the table resizes. Clicking a button sets
 * FocusGoods and raises FocusGoodsChanged. QuoteClear empties all three rows and may be called
 * from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Quote;
using Zalrilia.Quote.Messages;

namespace Zalrilia.Apis.CommonControl.Quote
{
    public class HKRelevanceGoods : UserControl
    {
        /// <summary>
        /// Scales the base 60 x 23 in m_ItemSize by ScaleUI and truncates to int, e.g. a scale of
        /// 1.5 on both axes gives 90 x 34. Both LayoutLabel and ReLayoutLabel read it, so the two
        /// grids always agree.
        /// </summary>
        public static Size ItemSize
        {
            get
            {
                return
                    new Size(
                        (int)(m_ItemSize.Width * ApplicationParamater.ScaleUI.X),
                        (int)(m_ItemSize.Height * ApplicationParamater.ScaleUI.Y));
            }
        }

        /// <summary>
        /// Assigned only in label_Click, and only when a FocusGoodsChanged handler is attached. It
        /// holds the Goods built from the clicked row, not a QuoteGoods.
        /// </summary>
        public GoodsBase FocusGoods { get; set; }
        /// <summary>
        /// Handlers live in the control's Events list under the static focusGoodsChanged key, which
        /// is the same key label_Click reads them from.
        /// </summary>
        public event EventHandler FocusGoodsChanged
        {
            add { Events.AddHandler(focusGoodsChanged, value); }
            remove { Events.RemoveHandler(focusGoodsChanged, value); }
        }

        /// <summary> 表格大小调节后，要将标签显示的异常部分调整过来。
        /// </summary>
        private void tableLayoutPanel1_SizeChanged(object sender, EventArgs e)
        {
            // Only moves the existing buttons to fit the new panel widths. No buttons are
            // recreated, so their count and order stay the same.
            ReLayoutLabel(panel1);
            ReLayoutLabel(panel2);
            ReLayoutLabel(panel3);
        }

        public HKRelevanceGoods()
        {
            InitializeComponent();
        }

        private QuoteGoods m_Goods;
        [DefaultValue(null)]
        public QuoteGoods Goods
        {
            get
            {
                return m_Goods;
            }

            set
            {
                // A null value clears the buttons and m_Goods (QuoteClear), so setting that same
                // instrument again afterwards rebuilds them.
                if (value != null)
                {
                    // 清除以前的相关标的和行情，防止刷新时看到错误的信息。

                    if (!value.Equals(m_Goods))
                    {
                        // Assigning a value equal to the current one does nothing, so rows are
                        // rebuilt only for a different instrument. m_Goods is stored before
                        // OnGoodsChanged because that method reads it.
                        m_Goods = value;
                        OnGoodsChanged();
                    }
                }
                else
                {
                    // QuoteClear leaves labelGroup1's text and FocusGoods as they were.
                    QuoteClear();
                }
            }
        }

        /// <summary> 标的改变后要生成相关的认购、认沽标的选项，所以需要改变可拥有相关标的。
        /// </summary>
        private void OnGoodsChanged()
        {
            if (m_Goods != null)
            {
                // All three panels are emptied first, so any panel that a branch below does not
                // fill stays empty.
                ClearLabel();

                // 所有的相关标的，也需要获取上证指数期权相关的底层资产。
                switch (m_Goods.Category)
                {
                    case QuoteCategory.BasketUnderlying:
                    case QuoteCategory.CallWarrant:
                    case QuoteCategory.PutWarrant:
                    case QuoteCategory.StockIndexFuturesNormalContract:
                    case QuoteCategory.HangSengIndexFuturesNormalContract:
                    case QuoteCategory.NationalDebtFuturesNormalContract:
                    case QuoteCategory.CommodityFuturesNormalContract:
                    case QuoteCategory.XueQiuIndex:
                    case QuoteCategory.StockOption: // 上证指数期权认购、认沽期权需要获取底层资产
                        {
                            this.labelGroup1.Text = "标的";

                            // Same-exchange rows whose SecCode equals RelevanceCode are taken as
                            // the underlying and fill panel1.
                            DataRow[] rows = QuoteCategoryManager.SelectGoodsRow("Exchange='" + this.m_Goods.ExchangeCode + "' And SecCode='" + m_Goods.RelevanceCode + "'", true);
                            if (rows.Length > 0)
                            {
                                this.LayoutLabel(this.panel1, rows);
                                // Only the first match's SecCode is used. For example, if it is X,
                                // the call and put rows list every instrument whose RelateCode is
                                // X, which can include the current instrument itself.
                                string underlyingCode = rows[0]["SecCode"].ToString();
                                DataRow[] warrantRows = QuoteCategoryManager.SelectGoodsRow("Exchange='" + this.m_Goods.ExchangeCode + "' And RelateCode='" + underlyingCode + "'", true);
                                if (warrantRows.Length > 0)
                                {
                                    List<DataRow> callRows = new List<DataRow>();
                                    List<DataRow> putRows = new List<DataRow>();
                                    foreach (DataRow row in warrantRows)
                                    {
                                        // A related row with no entry in the warrant cache is
                                        // dropped and appears in neither list.
                                        DataRow warrantRow = Caches.Find(
                                            MemoryCacheType.QuoteGoodsWarrants, row["Exchange"], row["SecCode"]);
                                        if (warrantRow != null)
                                        {

                                            // Direction is stored as a char and cast to the enum.
                                            // Call and UpOut go to the call row, and every other
                                            // value goes to the put row.
                                            switch ((WarrantsDirection)(char)warrantRow["Direction"])
                                            {
                                                // 认购
                                                case WarrantsDirection.Call:
                                                case WarrantsDirection.UpOut:
                                                    callRows.Add(row);
                                                    break;

                                                // 认沽
                                                default:
                                                    putRows.Add(row);
                                                    break;
                                            }
                                        }
                                    }
                                    if (callRows.Count > 0)
                                    {
                                        this.LayoutLabel(this.panel2, callRows.ToArray());
                                    }
                                    else
                                    {
                                        // Here panel2 has already been emptied by the clear at the
                                        // start, so this only restates that state.
                                        ClearLabel(this.panel2);
                                    }
                                    if (putRows.Count > 0)
                                    {
                                        this.LayoutLabel(this.panel3, putRows.ToArray());
                                    }
                                    else
                                    {
                                        ClearLabel(this.panel3);
                                    }
                                }
                                break;
                            }
                            // Reached only when no underlying row was found, so all three panels
                            // end up empty.
                            this.ClearLabel();
                            break;
                        }
                    case QuoteCategory.Warrants:
                    case QuoteCategory.SFC:
                    case QuoteCategory.FixedIncome:
                    case QuoteCategory.MFU:
                    case QuoteCategory.MFM:
                    case QuoteCategory.StockWarrants:
                    case QuoteCategory.ETF:
                    case QuoteCategory.FTI:
                    case QuoteCategory.FlexOption:
                    case QuoteCategory.Index:
                        {
                            // These categories only change the label text, and the panels stay
                            // empty from the earlier clear.
                            this.labelGroup1.Text = "行业";
                            break;
                        }
                    default:
                        {
                            this.labelGroup1.Text = "行业";
                            // 获取行业信息进行呈现
                            if (!string.IsNullOrEmpty(m_Goods.SectorCode.Trim()))
                            {
                                // Runs only when SectorCode is not blank after trimming. It fills
                                // panel1 with every same-exchange instrument in that sector,
                                // including this one.
                                DataRow[] sectorrows = QuoteCategoryManager.SelectGoodsRow("Exchange='" + this.m_Goods.ExchangeCode + "' And SectorCode='" + m_Goods.SectorCode + "'", true);
                                if (sectorrows.Length > 0)
                                {
                                    this.LayoutLabel(this.panel1, sectorrows);
                                }
                            }

                            // Looks up instruments whose RelateCode is this instrument's own code,
                            // with no underlying step as in the first branch.
                            DataRow[] rows = QuoteCategoryManager.SelectGoodsRow("Exchange='" + this.m_Goods.ExchangeCode + "' And RelateCode='" + this.m_Goods.GoodsCode + "'", true);
                            if (rows.Length > 0)
                            {
                                List<DataRow> callRows = new List<DataRow>();
                                List<DataRow> putRows = new List<DataRow>();
                                foreach (DataRow row in rows)
                                {
                                    // SecCode is trimmed here before the cache lookup, while the
                                    // first branch passes the raw value.
                                    DataRow warrantRow = Caches.Find(
                                        MemoryCacheType.QuoteGoodsWarrants, row["Exchange"], row["SecCode"].ToString().Trim());
                                    if (warrantRow != null)
                                    {

                                        switch ((WarrantsDirection)(char)warrantRow["Direction"])
                                        {
                                            // 认购
                                            case WarrantsDirection.Call:
                                            case WarrantsDirection.UpOut:
                                                callRows.Add(row);
                                                break;

                                            // 认沽
                                            default:
                                                putRows.Add(row);
                                                break;
                                        }
                                    }
                                }
                                // An empty call or put list leaves its panel as it was cleared at
                                // the start.
                                if (callRows.Count > 0)
                                {
                                    this.LayoutLabel(this.panel2, callRows.ToArray());
                                }
                                if (putRows.Count > 0)
                                {
                                    this.LayoutLabel(this.panel3, putRows.ToArray());
                                }
                                break;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary> 程序化生成标签对象，并将其显示在面板panel上。
        /// </summary>
        private void LayoutLabel(Panel panel, DataRow[] arydr)
        {
            // Disposes any earlier buttons first, so each call replaces the panel's contents.
            ClearLabel(panel);
            panel.SuspendLayout();
            // This gives buttons per row after keeping 20 pixels free, e.g. (503 - 20) / 60 = 8.
            // When buttonsPerRow is 0, no button is created and the panel stays empty.
            int buttonsPerRow = (panel.Width - 20) / ItemSize.Width;
            if(buttonsPerRow > 0)
            {
                int x = 0;
                int y = 0;
                for(int i = 0;i < arydr.Length;i++)
                {
                    // Breaking only when i exceeds 40 allows at most 41 buttons. With 8 per row
                    // that is five full rows plus one button in a sixth, and AutoScroll on the
                    // panels lets the user reach rows past the visible height.
                    if(i > 40)
                        break;
                    
                    DataRow dr = arydr[i];
                    Button b = new Button();
                    b.FlatStyle = FlatStyle.Flat;
                    // Border and background match the control's color, so each button shows as
                    // flat text.
                    b.FlatAppearance.BorderColor = this.BackColor;
                    b.Margin = new Padding(0);
                    b.Size = ItemSize;
                    b.Font = PriceSources.RowValueFont;
                    b.BackColor = this.BackColor;
                    b.ForeColor = PriceSources.DefaultColor.Sustained;
                    b.Text = dr["SecCode"].ToString();
                    // label_Click reads the Goods stored in Tag below.
                    b.Click += new EventHandler(label_Click);
                    b.Cursor = Cursors.Hand;
                    Goods g = new Goods(dr["Exchange"].ToString(),dr["Seccode"].ToString());
                    // For a row from a table other than the Goods memory cache, the name is copied
                    // from the row only if the instrument is also in the Goods cache. Otherwise
                    // g.Name stays unset, and so does the tooltip text.
                    if(dr.Table != null && !object.ReferenceEquals(dr.Table,Caches.MemoryData[MemoryCacheType.Goods]))
                    {
                        DataRow drTemp = Caches.Find(
                            MemoryCacheType.Goods, g.ExchangeCode, g.GoodsCode);
                        if(drTemp != null)
                        {
                            g.Name = dr["Name"].ToString();
                        }
                    }
                    else
                    {
                        g.Name = dr["Name"].ToString();
                    }
                    b.Tag = g;
                    b.Location = new Point(x, y);
                    panel.Controls.Add(b);
                    // The tooltip body is the name, and toolTip1_Popup sets its title to the
                    // button text, the SecCode.
                    toolTip1.SetToolTip(b,g.Name);
                    // This wraps after every buttonsPerRow-th button, e.g. with buttonsPerRow = 8,
                    // button 8 starts a new row at x = 0, y = ItemSize.Height.
                    if((i+1) % buttonsPerRow == 0)
                    {
                        y += ItemSize.Height;
                        x = 0;
                    }
                    else
                    {
                        x += ItemSize.Width;
                    }
                }
            }
            // Runs the layout that was held back while the buttons were added.
            panel.ResumeLayout(true);
        }
        /// <summary>
        /// Shared by all instances and used only as the lookup key in each control's Events list.
        /// </summary>
        private static object focusGoodsChanged = new object();
        /// <summary>
        /// Unscaled button size. ItemSize applies the UI scale to it.
        /// </summary>
        private static Size m_ItemSize = new Size(60, 23);
        private void label_Click(object sender, EventArgs e)
        {
            // With no handler attached, a click does nothing, not even updating FocusGoods.
            if (Events[focusGoodsChanged] != null)
            {
                FocusGoods = (Goods)((Control)sender).Tag;
                // The sender passed on is this control, not the button, so handlers read
                // FocusGoods to learn which instrument was clicked.
                Events[focusGoodsChanged].DynamicInvoke(new object[] { this, e });
            }
        }

        /// <summary> 行情到期查询则查行、清除当前控件显示的信息。
        /// </summary>
        public void QuoteClear()
        {
            m_Goods = null;
            // Off the UI thread with a created handle, ClearLabel is marshalled with a blocking
            // Invoke. Before the handle exists, it runs directly on the calling thread.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(ClearLabel));
            }
            else
            {
                ClearLabel();
            }
        }

        /// <summary> 数据清空函数。主要用于行情查行显示、其他触发事件等。
        /// </summary>
        private void ClearLabel()
        {
            ClearLabel(panel1);
            ClearLabel(panel2);
            ClearLabel(panel3);
        }

        private static void ClearLabel(Panel panel)
        {
            // Copies the controls to an array first, because disposing a child removes it from the
            // parent's Controls and would change the collection during the loop.
            Control[] controls = new Control[panel.Controls.Count];
            panel.Controls.CopyTo(controls, 0);
            foreach (Control ctrl in controls)
            {
                ctrl.Dispose();
            }
            // Empties the collection whatever disposal left behind.
            panel.Controls.Clear();
        }

        /// <summary> 面板容器内按钮对象重新自动排列对齐。
        /// </summary>
        private static void ReLayoutLabel(Panel panel)
        {
            // This uses the same grid as LayoutLabel so that buttons line up again after a resize.
            // When buttonsPerRow is 0, the positions are left as they were.
            int buttonsPerRow = (panel.Width - 20) / ItemSize.Width;
            if (buttonsPerRow > 0)
            {
                int x = 0;
                int y = 0;
                // Controls keep the order LayoutLabel added them in, so the buttons keep their
                // sequence across resizes.
                for (int i = 0; i < panel.Controls.Count; i++)
                {
                    panel.Controls[i].Location = new Point(x, y);
                    if ((i + 1) % buttonsPerRow == 0)
                    {
                        y += ItemSize.Height;
                        x = 0;
                    }
                    else
                    {
                        x += ItemSize.Width;
                    }
                }
            }
            // The panel is repainted even when the width allows no full column and nothing moved.
            panel.Refresh();
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            // Set on each popup, so the title shows the hovered button's code above its name.
            toolTip1.ToolTipTitle = e.AssociatedControl.Text;
        }

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label3;
        private Label label2;
        private Panel panel3;
        private Panel panel1;
        private Panel panel2;
        private Label labelGroup1;
        private ToolTip toolTip1;

        /// <summary>
        /// components owns toolTip1. The panel buttons are child controls and are disposed with the
        /// control tree.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 38-pixel label column, a fill column and three equal rows, with SizeChanged
        /// and Popup wired here. The red table background shows through the 1-pixel margins between
        /// the black cells as grid lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label3 = new Label();
            this.label2 = new Label();
            this.panel3 = new Panel();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.labelGroup1 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.Red;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 38F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelGroup1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new Size(541, 129);
            this.tableLayoutPanel1.TabIndex = 0;
            this.tableLayoutPanel1.SizeChanged += new EventHandler(this.tableLayoutPanel1_SizeChanged);
            // 
            // label3
            // 
            this.label3.BackColor = Color.Black;
            this.label3.Dock = DockStyle.Fill;
            this.label3.Location = new Point(0, 86);
            this.label3.Margin = new Padding(0, 0, 1, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(37, 43);
            this.label3.TabIndex = 5;
            this.label3.Text = "认沽";
            this.label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = Color.Black;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new Point(0, 43);
            this.label2.Margin = new Padding(0, 0, 1, 1);
            this.label2.Name = "label2";
            this.label2.Size = new Size(37, 42);
            this.label2.TabIndex = 4;
            this.label2.Text = "认购";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.BackColor = Color.Black;
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(38, 86);
            this.panel3.Margin = new Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(503, 43);
            this.panel3.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = Color.Black;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(38, 0);
            this.panel1.Margin = new Padding(0, 0, 0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(503, 42);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.BackColor = Color.Black;
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(38, 43);
            this.panel2.Margin = new Padding(0, 0, 0, 1);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(503, 42);
            this.panel2.TabIndex = 1;
            // 
            // labelGroup1
            // 
            this.labelGroup1.BackColor = Color.Black;
            this.labelGroup1.Dock = DockStyle.Fill;
            this.labelGroup1.Location = new Point(0, 0);
            this.labelGroup1.Margin = new Padding(0, 0, 1, 1);
            this.labelGroup1.Name = "labelGroup1";
            this.labelGroup1.Size = new Size(37, 42);
            this.labelGroup1.TabIndex = 3;
            this.labelGroup1.Text = "标的";
            this.labelGroup1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.Popup += new PopupEventHandler(this.toolTip1_Popup);
            // 
            // HKRelevanceGoods
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.tableLayoutPanel1);
            this.ForeColor = Color.WhiteSmoke;
            this.Name = "HKRelevanceGoods";
            this.Size = new Size(541, 129);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
