/*
 * Shows financial summary data for one quote in a 7-row, 6-column table, where columns 0, 2 and 4
 * hold labels and columns 1, 3 and 5 hold values. Setting Goods to a non-null value makes
 * OnGoodsChanged fill the labels and values, using a stock layout or a warrant layout depending on
 * the category. Setting it to null makes QuoteClear blank the value columns. Row 6 is a title row
 * that CustomDrawRow paints itself, and a left click on the cell at row 2, column 1 shows a
 * tooltip with the issuer. Both refresh paths use Invoke when the handle exists and the caller is
 * off the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
    public class HKFinancePanel : UserControl 
    {
        /// <summary>
        /// Created in PriceColorInit and used to paint the row 6 title. It is released in Dispose.
        /// </summary>
        private SolidBrush textBrush;
        /// <summary>
        /// Null means nothing is loaded, and both the draw handler and the click handler return
        /// early while it is null.
        /// </summary>
        private QuoteGoods m_Goods;
        private System.ComponentModel.IContainer components;
        private TextTableView textTableView1;
        private ToolTip toolTip1;
        
        /// <summary>
        /// InitializeComponent must run before PriceColorInit, which indexes columns 0–5 and row 6
        /// that it creates.
        /// </summary>
        public HKFinancePanel()
        {
            InitializeComponent();
            PriceColorInit();
        }

        private void PriceColorInit()
        {
            // Label columns (even indexes) get the normal color and value columns (odd indexes)
            // get the sustained color.
            textTableView1.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Normal;  
            textTableView1.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
            textTableView1.Columns[2].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
            textTableView1.Columns[4].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[5].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

            // Scales the designer height of 20 for the title row, so a ScaleUI.X of 1.3 gives 26
            // pixels; the int cast truncates any fraction.
            textTableView1.Rows[6].Height = (int)(20*ApplicationParamater.ScaleUI.X);
            textBrush = new SolidBrush(PriceSources.DefaultColor.HotTrack);
        }

        [System.ComponentModel.DefaultValue(null)]
        public QuoteGoods Goods
        {
            get 
            {
                return m_Goods;
            }
            set
            {
                // A non-null value is stored and the table is rebuilt even if it is the same goods
                // as before. A null value clears the table instead.
                if (value != null)
                {
                    m_Goods = value;
                	OnGoodsChanged();
                }
                if (value == null)
                {
                    QuoteClear();
                }
            }
        }

        /// <summary>
        /// Blanks only the value columns 1, 3 and 5 in all seven rows, leaving labels and the row 6
        /// title text in place. Clearing m_Goods also stops the custom title drawing and the issuer
        /// tooltip.
        /// </summary>
        public void QuoteClear()
        {
            m_Goods = null;
            foreach (TextTableViewRow row in this.textTableView1.Rows)
            {
                row.Cells[1].Text = String.Empty;
                row.Cells[3].Text = String.Empty;
                row.Cells[5].Text = String.Empty;
            }
            // If the handle is not created yet, Refresh is called directly on the current thread.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(Refresh));
            }
            else
            {
                Refresh();
            }
        }


        private void OnGoodsChanged()
        {
            if (m_Goods != null)
            {
                #region 设置摘要表格      
                // Any category not listed under the warrant cases, including unknown ones, falls
                // into the shared stock layout. Both layouts write every cell in rows 0–5, so
                // switching layouts leaves nothing behind from the previous one.
                switch (m_Goods.Category)
                {
                    case QuoteCategory.ST:
                    case QuoteCategory.BC:
                    case QuoteCategory.INDX:
                    case QuoteCategory.BWRT:
                    case QuoteCategory.UT:
                    default:
                        #region 股票相关信息
                        textTableView1.Rows[0].Cells[0].Text = "每手股数";
                        textTableView1.Rows[1].Cells[0].Text = "交易币种";
                        // Appends a resource string keyed by "FinancialState_" plus the state
                        // value. If no such resource exists, GetString returns null and the label
                        // stays as the bare text.
                        textTableView1.Rows[2].Cells[0].Text = "每股收益" + Properties.Resources.ResourceManager.GetString("FinancialState_" + m_Goods.FinancialState);
                        textTableView1.Rows[3].Cells[0].Text = "每股收益⑷";
                        textTableView1.Rows[4].Cells[0].Text = "每股股息";
                        textTableView1.Rows[5].Cells[0].Text = "派息比率";
                        textTableView1.Rows[0].Cells[2].Text = "营业收入";
                        textTableView1.Rows[1].Cells[2].Text = "营业净利润";
                        textTableView1.Rows[2].Cells[2].Text = "经营利润率";
                        textTableView1.Rows[3].Cells[2].Text = "净利润";
                        textTableView1.Rows[4].Cells[2].Text = "净利润率";
                        textTableView1.Rows[5].Cells[2].Text = "净利增长率";
                        textTableView1.Rows[0].Cells[4].Text = "资产负债率";
                        textTableView1.Rows[1].Cells[4].Text = "资本充足率";
                        textTableView1.Rows[2].Cells[4].Text = "每股净资产";
                        textTableView1.Rows[3].Cells[4].Text = "净资收益率";
                        textTableView1.Rows[4].Cells[4].Text = "报表币种";
                        textTableView1.Rows[5].Cells[4].Text = "上市日期";

                        textTableView1.Rows[0].Cells[1].Text = m_Goods.LotSize.ToString();
                        textTableView1.Rows[1].Cells[1].Text = m_Goods.ReportCurrency;
                        textTableView1.Rows[2].Cells[1].Text = m_Goods.Eps.ToString("f2");
                        textTableView1.Rows[3].Cells[1].Text = m_Goods.YearEps.ToString("f2");
                        // A zero dividend is shown blank rather than as 0.00.
                        textTableView1.Rows[4].Cells[1].Text = m_Goods.LastDps == 0 ? String.Empty : m_Goods.LastDps.ToString("f2");
                        // Ratio fields hold percent numbers and "p2" multiplies by 100 again, so
                        // they are divided first. For example, 35.5 becomes 0.355 and prints as
                        // about 35.50%.
                        textTableView1.Rows[5].Cells[1].Text = (m_Goods.DividendRatio / 100).ToString("p2");

                        textTableView1.Rows[0].Cells[3].Text = PriceSources.AmountFormat(m_Goods.OperatingIncome, m_Goods);
                        textTableView1.Rows[1].Cells[3].Text = PriceSources.AmountFormat(m_Goods.NetOperatingIncome, m_Goods);
                        textTableView1.Rows[2].Cells[3].Text = (m_Goods.OperatingProfitRatio / 100).ToString("p2");
                        textTableView1.Rows[3].Cells[3].Text = PriceSources.AmountFormat(m_Goods.NetProfit, m_Goods);
                        textTableView1.Rows[4].Cells[3].Text = (m_Goods.NetProfitRate / 100).ToString("p2");
                        textTableView1.Rows[5].Cells[3].Text = (m_Goods.NetProfitGrowthRate / 100).ToString("p2");

                        textTableView1.Rows[0].Cells[5].Text = (m_Goods.AssetsLiabilityRatio / 100).ToString("p2");
                        // A zero capital adequacy ratio is treated as not available and left
                        // blank.
                        textTableView1.Rows[1].Cells[5].Text = m_Goods.CapitalAdequacyRatio == 0 ? String.Empty : (m_Goods.CapitalAdequacyRatio / 100).ToString("p2");
                        // Uses the goods' own precision, so DecimalPlaces 3 formats with "f3".
                        textTableView1.Rows[2].Cells[5].Text = m_Goods.Naps.ToString("f" + m_Goods.DecimalPlaces);
                        textTableView1.Rows[3].Cells[5].Text = (m_Goods.Roe / 100).ToString("p2");
                        textTableView1.Rows[4].Cells[5].Text = m_Goods.ReportCurrency;
                        textTableView1.Rows[5].Cells[5].Text = m_Goods.ListingDate.ToString("yyyy/MM/dd");
                        #endregion
                        break;
                    case QuoteCategory.WNT:
                    case QuoteCategory.CBCB:
                    case QuoteCategory.IWNT:
                    case QuoteCategory.DWNT:
                        #region 权证、牛熊 相关信息
                        // Covers warrant-style categories: lot size, currency, issuer, type, then
                        // market-maker volumes, prices and the key dates.
                        textTableView1.Rows[0].Cells[0].Text = "每手份数";
                        textTableView1.Rows[1].Cells[0].Text = "货币";
                        textTableView1.Rows[2].Cells[0].Text = "发行商";
                        textTableView1.Rows[3].Cells[0].Text = "权证类别";

                        textTableView1.Rows[0].Cells[1].Text = m_Goods.LotSize.ToString();
                        textTableView1.Rows[1].Cells[1].Text = m_Goods.ReportCurrency;
                        textTableView1.Rows[2].Cells[1].Text = m_Goods.IssuerName;
                        // If the resource key is missing, the cell gets null text.
                        textTableView1.Rows[3].Cells[1].Text = Properties.Resources.ResourceManager.GetString("WarrantsType_" + m_Goods.WarrantsType);

                        #region 权证类别
                        // Row 4 depends on the category: CBCB shows its resource-mapped type,
                        // while the other warrant categories show implied volatility.
                        if (m_Goods.Category == QuoteCategory.CBCB)
                        {
                            textTableView1.Rows[4].Cells[0].Text = "牛熊证种类";
                            textTableView1.Rows[4].Cells[1].Text = Properties.Resources.ResourceManager.GetString("CbbcType_" + m_Goods.CbbcType);
                        }
                        else
                        {
                            textTableView1.Rows[4].Cells[0].Text = "引伸波幅";
                            textTableView1.Rows[4].Cells[1].Text = m_Goods.ImpliedVolatility.ToString("f2");
                        }
                        #endregion

                        textTableView1.Rows[5].Cells[0].Text = "发行总数";

                        textTableView1.Rows[0].Cells[2].Text = "街货量";
                        textTableView1.Rows[1].Cells[2].Text = "街货量比";
                        textTableView1.Rows[2].Cells[2].Text = "庄家买入";
                        textTableView1.Rows[3].Cells[2].Text = "买入均价";
                        textTableView1.Rows[4].Cells[2].Text = "庄家卖出";
                        textTableView1.Rows[5].Cells[2].Text = "卖出均价";

                        textTableView1.Rows[0].Cells[4].Text = "行使价";
                        textTableView1.Rows[1].Cells[4].Text = "换股比率";
                        textTableView1.Rows[2].Cells[4].Text = "上市日";
                        textTableView1.Rows[3].Cells[4].Text = "到期日";
                        textTableView1.Rows[4].Cells[4].Text = "距离到期日";
                        textTableView1.Rows[5].Cells[4].Text = "最后交易日";

                        // Total quantity goes in the last row of column 1, because rows 0–4 of
                        // that column are already used above.
                        textTableView1.Rows[5].Cells[1].Text = PriceSources.AmountFormat(m_Goods.TotalQuantity, m_Goods);
                        textTableView1.Rows[0].Cells[3].Text = PriceSources.VolumeFormat(m_Goods.OutstandingQuantity, m_Goods);
                        textTableView1.Rows[1].Cells[3].Text = PriceSources.PriceRateFormat(m_Goods.OutRate, m_Goods,true);
                        textTableView1.Rows[2].Cells[3].Text = PriceSources.VolumeFormat(m_Goods.OutBidVolume, m_Goods);
                        textTableView1.Rows[3].Cells[3].Text = PriceSources.PriceFormat(m_Goods.OutBidAverage, m_Goods);
                        textTableView1.Rows[4].Cells[3].Text = PriceSources.VolumeFormat(m_Goods.OutAskVolume, m_Goods);
                        textTableView1.Rows[5].Cells[3].Text = PriceSources.PriceFormat(m_Goods.OutAskAverage,m_Goods);

                        textTableView1.Rows[0].Cells[5].Text = m_Goods.ExercisePrice.ToString("f2");
                        textTableView1.Rows[1].Cells[5].Text = m_Goods.EntitlementRatio.ToString("f0");
                        textTableView1.Rows[2].Cells[5].Text = m_Goods.ListingDate.ToString("yyyy/MM/dd");
                        // DateTime.MinValue and a day count of zero mean the value is not set, so
                        // those cells stay blank instead of showing a placeholder date or 0.
                        textTableView1.Rows[3].Cells[5].Text = m_Goods.MaturityDate == DateTime.MinValue ? String.Empty : m_Goods.MaturityDate.ToString("yyyy/MM/dd");
                        textTableView1.Rows[4].Cells[5].Text = m_Goods.MaturityDays == 0 ? String.Empty : m_Goods.MaturityDays.ToString();
                        textTableView1.Rows[5].Cells[5].Text = m_Goods.LastTradeDate == DateTime.MinValue ? String.Empty : m_Goods.LastTradeDate.ToString("yyyy/MM/dd");
                        #endregion
                        break;
                }
                // The title row falls back to the default caption when the goods carry no title.
                if (String.IsNullOrEmpty(m_Goods.FinancialTitle))
                {
                    textTableView1.Rows[6].Cells[2].Text = "相关数据";
                }
                else
                {
                    textTableView1.Rows[6].Cells[2].Text = m_Goods.FinancialTitle;
                }
                if (IsHandleCreated && InvokeRequired)
                {
                    Invoke(new MethodInvoker(Refresh));
                }
                else
                {
                    Refresh();
                }
                #endregion
            }
            else
            {
                QuoteClear();
            }
        }


        /// <summary>
        /// Paints only row 6, drawing the text of cell (6,2) bold and centered across the whole row
        /// clip with the hot-track brush. It then sets Handled so the row counts as custom-drawn.
        /// Other rows, and every row while no goods are loaded, are left to the table's own
        /// drawing.
        /// </summary>
        private void textTableView1_CustomDrawRow(object sender, TextTableViewCustomDrawRowEventArgs e)
        {
            if (m_Goods == null)
            {
                return;
            }
            if (e.RowIndex == 6)
            {
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    // The font is created and disposed on every paint of the row.
                    using (Font font = new Font("宋体", 9.75f, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(134))))
                    {
                        e.Graphics.DrawString(textTableView1.Rows[6].Cells[2].Text, font, this.textBrush, e.ClipBound, sf);
                    }
                 }
                e.Handled = true;
            }
        }

        /// <summary>
        /// On a left click, any open tooltip is hidden first. The tooltip appears only when the hit
        /// test lands on the exact cell instance at row 2, column 1, which holds the issuer in the
        /// warrant layout and EPS in the stock layout.
        /// </summary>
        private void textTableView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_Goods == null)
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                TextTableView table = (TextTableView)sender;
                this.toolTip1.Hide(table);
                Point nowPoint = e.Location;
                TextTableViewHitTestInfo info = table.CalcHitTest(nowPoint);
                if (info.InCell && info.Cell != null && info.Cell == textTableView1.Rows[2].Cells[1])
                {
                    // The tooltip is shown against this control rather than the table, so it is
                    // also hidden here for this control.
                    toolTip1.Hide(this);
                    toolTip1.ToolTipTitle = m_Goods.Issuer;
                    // Moves the tooltip up and to the left of the click, so a click at (100,80)
                    // places it at (90,20).
                    nowPoint.Offset(-10, -60);
                    // Shown for AutoPopDelay milliseconds, with the issuer name as its body and
                    // Issuer as its title.
                    this.toolTip1.Show(m_Goods.IssuerName, this, nowPoint, this.toolTip1.AutoPopDelay);
                }
            }
        }

        /// <summary>
        /// The components container owns toolTip1. The brush is disposed whether or not disposing
        /// is true, and setting it to null makes a second Dispose skip it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (textBrush != null)
            {
                textBrush.Dispose();
                textBrush = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds six columns with the value columns right-aligned and seven rows of six cells
        /// each. Row 5 gets red bottom borders that separate it from the title row, and row 6
        /// starts at height 20 before PriceColorInit rescales it. The initial labels are
        /// overwritten once goods are set. The caption is hidden, and the custom-draw and click
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            TextTableViewColumn textTableViewColumn1 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn2 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn3 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn4 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn5 = new TextTableViewColumn();
            TextTableViewColumn textTableViewColumn6 = new TextTableViewColumn();
            TextTableViewRow textTableViewRow1 = new TextTableViewRow();
            TextTableViewCell textTableViewCell1 = new TextTableViewCell();
            TextTableViewCell textTableViewCell2 = new TextTableViewCell();
            TextTableViewCell textTableViewCell3 = new TextTableViewCell();
            TextTableViewCell textTableViewCell4 = new TextTableViewCell();
            TextTableViewCell textTableViewCell5 = new TextTableViewCell();
            TextTableViewCell textTableViewCell6 = new TextTableViewCell();
            TextTableViewRow textTableViewRow2 = new TextTableViewRow();
            TextTableViewCell textTableViewCell7 = new TextTableViewCell();
            TextTableViewCell textTableViewCell8 = new TextTableViewCell();
            TextTableViewCell textTableViewCell9 = new TextTableViewCell();
            TextTableViewCell textTableViewCell10 = new TextTableViewCell();
            TextTableViewCell textTableViewCell11 = new TextTableViewCell();
            TextTableViewCell textTableViewCell12 = new TextTableViewCell();
            TextTableViewRow textTableViewRow3 = new TextTableViewRow();
            TextTableViewCell textTableViewCell13 = new TextTableViewCell();
            TextTableViewCell textTableViewCell14 = new TextTableViewCell();
            TextTableViewCell textTableViewCell15 = new TextTableViewCell();
            TextTableViewCell textTableViewCell16 = new TextTableViewCell();
            TextTableViewCell textTableViewCell17 = new TextTableViewCell();
            TextTableViewCell textTableViewCell18 = new TextTableViewCell();
            TextTableViewRow textTableViewRow4 = new TextTableViewRow();
            TextTableViewCell textTableViewCell19 = new TextTableViewCell();
            TextTableViewCell textTableViewCell20 = new TextTableViewCell();
            TextTableViewCell textTableViewCell21 = new TextTableViewCell();
            TextTableViewCell textTableViewCell22 = new TextTableViewCell();
            TextTableViewCell textTableViewCell23 = new TextTableViewCell();
            TextTableViewCell textTableViewCell24 = new TextTableViewCell();
            TextTableViewRow textTableViewRow5 = new TextTableViewRow();
            TextTableViewCell textTableViewCell25 = new TextTableViewCell();
            TextTableViewCell textTableViewCell26 = new TextTableViewCell();
            TextTableViewCell textTableViewCell27 = new TextTableViewCell();
            TextTableViewCell textTableViewCell28 = new TextTableViewCell();
            TextTableViewCell textTableViewCell29 = new TextTableViewCell();
            TextTableViewCell textTableViewCell30 = new TextTableViewCell();
            TextTableViewRow textTableViewRow6 = new TextTableViewRow();
            TextTableViewCell textTableViewCell31 = new TextTableViewCell();
            TextTableViewCell textTableViewCell32 = new TextTableViewCell();
            TextTableViewCell textTableViewCell33 = new TextTableViewCell();
            TextTableViewCell textTableViewCell34 = new TextTableViewCell();
            TextTableViewCell textTableViewCell35 = new TextTableViewCell();
            TextTableViewCell textTableViewCell36 = new TextTableViewCell();
            TextTableViewRow textTableViewRow7 = new TextTableViewRow();
            TextTableViewCell textTableViewCell37 = new TextTableViewCell();
            TextTableViewCell textTableViewCell38 = new TextTableViewCell();
            TextTableViewCell textTableViewCell39 = new TextTableViewCell();
            TextTableViewCell textTableViewCell40 = new TextTableViewCell();
            TextTableViewCell textTableViewCell41 = new TextTableViewCell();
            TextTableViewCell textTableViewCell42 = new TextTableViewCell();
            this.textTableView1 = new TextTableView();
            this.toolTip1 = new ToolTip(this.components);
            this.SuspendLayout();
            // 
            // textTableView1
            // 
            this.textTableView1.Caption.Appearance.HAlignment = StringAlignment.Center;
            this.textTableView1.Caption.Appearance.VAlignment = StringAlignment.Center;
            this.textTableView1.Caption.Border.Color = Color.Red;
            this.textTableView1.Caption.Border.Sides = BorderSides.Bottom;
            this.textTableView1.Caption.Text = "相关数据";
            textTableViewColumn1.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn1.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn1.Header.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn2.Appearance.HAlignment = StringAlignment.Far;
            textTableViewColumn2.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn2.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn2.Header.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn3.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn3.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn3.Header.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn4.Appearance.HAlignment = StringAlignment.Far;
            textTableViewColumn4.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn4.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn4.Header.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn5.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn5.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn5.Header.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn6.Appearance.HAlignment = StringAlignment.Far;
            textTableViewColumn6.Appearance.VAlignment = StringAlignment.Center;
            textTableViewColumn6.Header.Appearance.HAlignment = StringAlignment.Center;
            textTableViewColumn6.Header.Appearance.VAlignment = StringAlignment.Center;
            this.textTableView1.Columns.Add(textTableViewColumn1);
            this.textTableView1.Columns.Add(textTableViewColumn2);
            this.textTableView1.Columns.Add(textTableViewColumn3);
            this.textTableView1.Columns.Add(textTableViewColumn4);
            this.textTableView1.Columns.Add(textTableViewColumn5);
            this.textTableView1.Columns.Add(textTableViewColumn6);
            this.textTableView1.Dock = DockStyle.Fill;
            this.textTableView1.Location = new Point(0, 0);
            this.textTableView1.Name = "textTableView1";
            textTableViewCell1.Text = "每手份数";
            textTableViewCell3.Text = "营业收入";
            textTableViewCell5.Text = "资产负债率";
            textTableViewRow1.Cells.Add(textTableViewCell1);
            textTableViewRow1.Cells.Add(textTableViewCell2);
            textTableViewRow1.Cells.Add(textTableViewCell3);
            textTableViewRow1.Cells.Add(textTableViewCell4);
            textTableViewRow1.Cells.Add(textTableViewCell5);
            textTableViewRow1.Cells.Add(textTableViewCell6);
            textTableViewCell7.Text = "交易币种";
            textTableViewCell9.Text = "营业净利润";
            textTableViewCell11.Text = "资本充足率";
            textTableViewRow2.Cells.Add(textTableViewCell7);
            textTableViewRow2.Cells.Add(textTableViewCell8);
            textTableViewRow2.Cells.Add(textTableViewCell9);
            textTableViewRow2.Cells.Add(textTableViewCell10);
            textTableViewRow2.Cells.Add(textTableViewCell11);
            textTableViewRow2.Cells.Add(textTableViewCell12);
            textTableViewCell13.Text = "每股收益";
            textTableViewCell15.Text = "经营净利润";
            textTableViewCell17.Text = "每股净资产";
            textTableViewRow3.Cells.Add(textTableViewCell13);
            textTableViewRow3.Cells.Add(textTableViewCell14);
            textTableViewRow3.Cells.Add(textTableViewCell15);
            textTableViewRow3.Cells.Add(textTableViewCell16);
            textTableViewRow3.Cells.Add(textTableViewCell17);
            textTableViewRow3.Cells.Add(textTableViewCell18);
            textTableViewCell19.Text = "每股收益⑷";
            textTableViewCell21.Text = "净利润";
            textTableViewCell23.Text = "净资产收益";
            textTableViewRow4.Cells.Add(textTableViewCell19);
            textTableViewRow4.Cells.Add(textTableViewCell20);
            textTableViewRow4.Cells.Add(textTableViewCell21);
            textTableViewRow4.Cells.Add(textTableViewCell22);
            textTableViewRow4.Cells.Add(textTableViewCell23);
            textTableViewRow4.Cells.Add(textTableViewCell24);
            textTableViewCell25.Text = "每股股息";
            textTableViewCell27.Text = "净利润率";
            textTableViewCell29.Text = "报表币种";
            textTableViewRow5.Cells.Add(textTableViewCell25);
            textTableViewRow5.Cells.Add(textTableViewCell26);
            textTableViewRow5.Cells.Add(textTableViewCell27);
            textTableViewRow5.Cells.Add(textTableViewCell28);
            textTableViewRow5.Cells.Add(textTableViewCell29);
            textTableViewRow5.Cells.Add(textTableViewCell30);
            textTableViewCell31.Border.Color = Color.Red;
            textTableViewCell31.Border.Sides = BorderSides.Bottom;
            textTableViewCell31.Text = "派息比率";
            textTableViewCell32.Border.Color = Color.Red;
            textTableViewCell32.Border.Sides = BorderSides.Bottom;
            textTableViewCell33.Border.Color = Color.Red;
            textTableViewCell33.Border.Sides = BorderSides.Bottom;
            textTableViewCell33.Text = "净利润增长";
            textTableViewCell34.Border.Color = Color.Red;
            textTableViewCell34.Border.Sides = BorderSides.Bottom;
            textTableViewCell35.Border.Color = Color.Red;
            textTableViewCell35.Border.Sides = BorderSides.Bottom;
            textTableViewCell35.Text = "上市日";
            textTableViewCell36.Border.Color = Color.Red;
            textTableViewCell36.Border.Sides = BorderSides.Bottom;
            textTableViewRow6.Cells.Add(textTableViewCell31);
            textTableViewRow6.Cells.Add(textTableViewCell32);
            textTableViewRow6.Cells.Add(textTableViewCell33);
            textTableViewRow6.Cells.Add(textTableViewCell34);
            textTableViewRow6.Cells.Add(textTableViewCell35);
            textTableViewRow6.Cells.Add(textTableViewCell36);
            textTableViewCell39.Text = "相关数据";
            textTableViewCell40.Appearance.HAlignment = StringAlignment.Far;
            textTableViewRow7.Cells.Add(textTableViewCell37);
            textTableViewRow7.Cells.Add(textTableViewCell38);
            textTableViewRow7.Cells.Add(textTableViewCell39);
            textTableViewRow7.Cells.Add(textTableViewCell40);
            textTableViewRow7.Cells.Add(textTableViewCell41);
            textTableViewRow7.Cells.Add(textTableViewCell42);
            textTableViewRow7.Height = 20;
            this.textTableView1.Rows.Add(textTableViewRow1);
            this.textTableView1.Rows.Add(textTableViewRow2);
            this.textTableView1.Rows.Add(textTableViewRow3);
            this.textTableView1.Rows.Add(textTableViewRow4);
            this.textTableView1.Rows.Add(textTableViewRow5);
            this.textTableView1.Rows.Add(textTableViewRow6);
            this.textTableView1.Rows.Add(textTableViewRow7);
            this.textTableView1.ShowCaption = false;
            this.textTableView1.Size = new Size(420, 165);
            this.textTableView1.TabIndex = 0;
            this.textTableView1.Text = "相关数据";
            this.textTableView1.CustomDrawRow += new EventHandler<TextTableViewCustomDrawRowEventArgs>(this.textTableView1_CustomDrawRow);
            this.textTableView1.MouseClick += new MouseEventHandler(this.textTableView1_MouseClick);
            // 
            // HKFinancePanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Controls.Add(this.textTableView1);
            this.ForeColor = Color.WhiteSmoke;
            this.Name = "HKFinancePanel";
            this.Size = new Size(420, 165);
            this.ResumeLayout(false);
        }
    }    
}
