/*
 * Shows a goods' financial figures in a two-column table whose labels sit in column 0 and values
 * in column 1. Setting Goods to a non-null value stores it and its category, runs the category
 * hook, then fills the value cells from the goods' fields; setting it to null blanks every value
 * cell instead. Both paths change cell text first and then refresh the control, marshalling the
 * refresh to the UI thread when called from another thread. A small event-args class that pairs a
 * goods with a control message follows.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Zalrilia.Apis.Data;
using Zalrilia.Quote.Messages;

namespace Zalrilia.Apis.CommonControl.Quote
{
    public partial class PriceGoodsValue : UserControl
    {
        /// <summary>
        /// Stays null until Goods is first set with a value, and QuoteClear sets it back to null.
        /// </summary>
        private QuoteGoods m_Goods;
        [DefaultValue(null)]
        public QuoteGoods Goods
        {
            get
            { return m_Goods; }
            set
            {
                // A null value goes to QuoteClear, so figures of the previous goods never stay on
                // screen.
                if (value != null)
                {
                    m_Goods = value;
                    // The category is stored before either hook runs, so both of them see the new
                    // goods' category.
                    m_QuoteCategory = value.Category;
                    OnQuoteCategoryChanged();
                    OnGoodsChanged();
                }
                else QuoteClear();
            }
        }

        private QuoteCategory m_QuoteCategory;

        public PriceGoodsValue()
        {
            InitializeComponent();
            // Must follow InitializeComponent because the columns only exist afterwards; it
            // replaces the designer's column colours with the shared price colours.
            PriceColorInit();
        }

        private void PriceColorInit()
        {
            textTableView1.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
        }
        /// <summary>
        /// 行情清空
        /// </summary>
        private void QuoteClear()
        {
            // Only column 1 is blanked, so labels rewritten by the category switch in
            // OnGoodsChanged keep their last text after a clear.
            m_Goods = null; for (int i = 0; i < textTableView1.Rows.Count; i++)
            {
                TextTableViewRow row = textTableView1.Rows[i];
                row.Cells[1].Text = string.Empty;
            }
            // Once the handle exists, a call from a non-UI thread refreshes synchronously through
            // Invoke and returns; otherwise Refresh runs directly on the current thread.
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Refresh));
                return;
            }
            this.Refresh();
        }
        private void OnGoodsChanged()
        {
            if (m_Goods == null) return;
            // Zero counts as no data and gives an empty cell; otherwise the formatted amount is
            // followed directly by ReportCurrency with no separator.
            textTableView1.Rows[0].Cells[1].Text = m_Goods.TotalMarketValue == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.TotalMarketValue, m_Goods) + m_Goods.ReportCurrency;
            textTableView1.Rows[2].Cells[1].Text = m_Goods.OperatingIncome == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.OperatingIncome, m_Goods) + m_Goods.ReportCurrency;
            textTableView1.Rows[3].Cells[1].Text = m_Goods.NetProfit == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.NetProfit, m_Goods) + m_Goods.ReportCurrency;
            // Rate rows have no zero check, so a zero rate shows whatever PriceRateFormat produces
            // for zero.
            textTableView1.Rows[4].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.Roe, m_Goods, true);
            textTableView1.Rows[5].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.NetProfitGrowthRate, m_Goods, true);
            textTableView1.Rows[6].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.NetProfitRate, m_Goods, true);
            textTableView1.Rows[7].Cells[1].Text = m_Goods.Naps == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.Naps, m_Goods) + m_Goods.ReportCurrency;
            // Only these two categories write the labels and values of rows 1, 8, 9 and 11 to 14
            // and 17. Any other category blanks their values, so no figure of an earlier goods
            // stays; the labels keep what was last written to them.
            switch (m_Goods.Category)
            {
                case QuoteCategory.GP2:
                    textTableView1.Rows[1].Cells[0].Text = "营业净利率";
                    textTableView1.Rows[1].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.OperatingProfitRatio, m_Goods, true);
                    textTableView1.Rows[8].Cells[0].Text = "自由现金流";
                    textTableView1.Rows[8].Cells[1].Text = m_Goods.FreeCashFlow == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.FreeCashFlow, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[9].Cells[1].Text = m_Goods.LastDps == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.LastDps, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[11].Cells[0].Text = "资本充足比率";
                    textTableView1.Rows[11].Cells[1].Text = m_Goods.CapitalAdequacyRatio == 0 ? string.Empty : PriceSources.PriceRateFormat(m_Goods.CapitalAdequacyRatio, m_Goods, true);
                    textTableView1.Rows[12].Cells[0].Text = "资产负债率";
                    textTableView1.Rows[12].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.AssetsLiabilityRatio, m_Goods, true);
                    textTableView1.Rows[13].Cells[0].Text = "每手份数";
                    // Concatenating with an empty string writes LotSize even when it is zero, so
                    // this cell shows "0" rather than staying blank.
                    textTableView1.Rows[13].Cells[1].Text = string.Empty + m_Goods.LotSize;
                    textTableView1.Rows[14].Cells[0].Text = "周息率";
                    textTableView1.Rows[14].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.DividendYield, m_Goods, true);
                    textTableView1.Rows[17].Cells[0].Text = "最小报价";
                    // Price-type values use PriceFormat and PriceCurrency, unlike the amount rows,
                    // which use ReportCurrency.
                    textTableView1.Rows[17].Cells[1].Text = m_Goods.MinimumFluctuation == 0 ? string.Empty : PriceSources.PriceFormat(m_Goods.MinimumFluctuation, m_Goods) + m_Goods.PriceCurrency;
                    break;
                case QuoteCategory.HGGP2:
                    textTableView1.Rows[1].Cells[0].Text = "市值";
                    textTableView1.Rows[1].Cells[1].Text = m_Goods.NegotiableMarketValue == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.NegotiableMarketValue, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[8].Cells[0].Text = "每股经营现金流";
                    textTableView1.Rows[8].Cells[1].Text = m_Goods.CashFlowPerShare == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.CashFlowPerShare, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[9].Cells[1].Text = m_Goods.DividendPerShare1 == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.DividendPerShare1, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[11].Cells[0].Text = "每股现金流";
                    textTableView1.Rows[11].Cells[1].Text = m_Goods.Cenps == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.Cenps, this.m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[12].Cells[0].Text = "每股资本公积";
                    textTableView1.Rows[12].Cells[1].Text = m_Goods.Cps == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.Cps, this.m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[13].Cells[0].Text = "每股未分配利润";
                    textTableView1.Rows[13].Cells[1].Text = m_Goods.Ups == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.Ups, m_Goods) + m_Goods.ReportCurrency;
                    textTableView1.Rows[14].Cells[0].Text = "上市日";
                    // The listing date is written without a zero check, so a default date is still
                    // shown as a formatted date.
                    textTableView1.Rows[14].Cells[1].Text = this.m_Goods.ListingDate.ToString("yyyy/MM/dd");
                    textTableView1.Rows[17].Cells[0].Text = "地区";
                    textTableView1.Rows[17].Cells[1].Text = m_Goods.Area;
                    break;
                default:
                    // These indexes are exactly the rows the two named categories write, so their
                    // value cells are blanked here.
                    foreach (int i in new int[] { 1, 8, 9, 11, 12, 13, 14, 17 })
                    {
                        textTableView1.Rows[i].Cells[1].Text = string.Empty;
                    }
                    break;
            }
            // Rows 10, 15, 16 and 18 are written for every category, after the switch has run.
            textTableView1.Rows[10].Cells[1].Text = m_Goods.Eps == 0 ? string.Empty : PriceSources.AmountFormat(m_Goods.Eps, m_Goods) + m_Goods.ReportCurrency;
            textTableView1.Rows[15].Cells[1].Text = m_Goods.YearHigh == 0 ? string.Empty : PriceSources.PriceFormat(m_Goods.YearHigh, m_Goods) + m_Goods.PriceCurrency;
            textTableView1.Rows[16].Cells[1].Text = m_Goods.YearLow == 0 ? string.Empty : PriceSources.PriceFormat(m_Goods.YearLow, m_Goods) + m_Goods.PriceCurrency;
            // The source title goes in as-is; a null title gives a cell with null text.
            textTableView1.Rows[18].Cells[1].Text = m_Goods.FinancialTitle;
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Refresh));
                return;
            }
            this.Refresh();
        }

        private void OnQuoteCategoryChanged()
        {
        }
    }

    /// <summary>
    /// 行情控件消息事件参数
    /// </summary>
    public class QuoteControlMessageEventArgs : QuoteGoodsEventArgs
    {
        /// <summary>
        /// Set only in the constructor, so the message cannot change after the event args are
        /// created.
        /// </summary>
        private QuoteControlMessage m_QuoteMessage;

        /// <summary>
        /// 消息
        /// </summary>
        public QuoteControlMessage Message
        {
            get
            {
                return m_QuoteMessage;
            }
        }
        /// <summary>
        /// The goods goes to the QuoteGoodsEventArgs base, and only the message is kept here.
        /// </summary>
        public QuoteControlMessageEventArgs(QuoteGoods goods, QuoteControlMessage message)
            : base(goods)
        {
            m_QuoteMessage = message;
        }
    }
}
