/*
 * Shows one instrument's quote as a two-column card, with labels on the left and formatted values
 * on the right, in the 25-row table built by the designer. Setting Goods stores the instrument and
 * redraws the card, and setting null clears it. The two update methods redraw only when the
 * incoming quote refers to the instrument already shown. Each redraw reads every figure from that
 * stored object, hops to the UI thread first, and fills rows 0–16 the same way for every
 * instrument. Rows 17–24 are relabelled and refilled by category: warrant-style categories get
 * leverage figures, and all others get stock figures. The price-span row is built from the
 * order-book depth through the tick-size bands in GetMinQPrice.
 */
using System;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
    public partial class HKPriceCard : UserControl
    {
        /// <summary>
        /// Instrument currently on the card; QuoteClear sets it to null, and both update methods
        /// compare incoming quotes against it.
        /// </summary>
        QuoteGoods m_Goods;

        public HKPriceCard()
        {
            // Must run before PriceColorInit, which indexes Columns[0..1] and Rows[0..24]; those
            // exist only after the designer code has built the table.
            InitializeComponent();
            // Sets the starting colours and alignment so an empty card already looks right before
            // any instrument is assigned.
            PriceColorInit();
        }

        /// <summary>
        /// Applies per-column default colours and per-cell alignment for the value column. Rows 0–7
        /// and 9–24 are set explicitly, and row 8 (the price span) is not touched here.
        /// </summary>
        private void PriceColorInit()
        {
            // Labels use Normal and values use Sustained. OnGoodsChanged later overrides ForeColor
            // on most value cells, so this colour remains only where a redraw sets none.
            textTableView1.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
            textTableView1.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
            // Row 0 holds the current price, so only that value cell gets the enlarged number
            // font. The designer also makes this row taller (26).
            textTableView1.Rows[0].Cells[1].Appearance.Font = PriceSources.MagnifyNumberFont;
            textTableView1.Rows[0].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[0].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;

            textTableView1.Rows[1].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[1].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[2].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[2].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[3].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[3].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[4].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[4].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[5].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[5].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[6].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[6].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[7].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[7].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;

            textTableView1.Rows[9].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[9].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[10].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[10].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[11].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[11].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[12].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[12].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[13].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[13].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[14].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[14].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[15].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[15].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[16].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[16].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[17].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[17].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[18].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[18].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[19].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[19].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[20].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[20].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[21].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[21].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[22].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[22].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[23].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[23].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
            textTableView1.Rows[24].Cells[1].Appearance.HAlignment
                = System.Drawing.StringAlignment.Far;
            textTableView1.Rows[24].Cells[1].Appearance.VAlignment
                = System.Drawing.StringAlignment.Center;
        }

        /// <summary>
        /// Tells the designer and property grid that null is the default, so a null Goods is not
        /// written into designer code.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public QuoteGoods Goods
        {
            get { return m_Goods; }
            // Assigning a non-null instrument always redraws, even when it is the same object as
            // before. Assigning null goes through QuoteClear, which also nulls m_Goods.
            set
            {
                if (value != null)
                {
                    m_Goods = value;
                    OnGoodsChanged();
                }
                else
                {
                    QuoteClear();
                }
            }
        }

        /// <summary>
        /// Blanks the value cell of each of the 25 rows. The caption and the left-hand labels stay
        /// as last drawn, including any category-specific labels on rows 17–24.
        /// </summary>
        public void QuoteClear()
        {
            m_Goods = null;
            foreach (TextTableViewRow row in textTableView1.Rows)
            {
                // Cells[1] exists in every row because the designer adds exactly two cells per
                // row.
                row.Cells[1].Text = string.Empty;
            }
            // The repaint is marshalled to the UI thread once the handle exists.
            if (IsHandleCreated && InvokeRequired)
            {
                // Invoke is synchronous, so the calling thread waits until the UI thread has
                // repainted the card.
                Invoke(new MethodInvoker(Refresh));
            }
            else
            {
                Refresh();
            }
        }

        /// <summary>
        /// Redraws only when the tick is for the displayed instrument. The tick's own fields are
        /// never read, because the redraw takes every value from m_Goods.
        /// </summary>
        public void UpdatePriceCardLastTik(LastTikQuote lastTik)
        {
            // Equals is called on the tick's goods with m_Goods as the argument, so after
            // QuoteClear the comparison is against null.
            if (lastTik.Goods.Equals(m_Goods))
            {
                OnGoodsChanged();
            }
        }

        /// <summary>
        /// Same filter as UpdatePriceCardLastTik, applied to incremental tick events.
        /// </summary>
        public void UpdatePriceCardTik(UpdateTikQuoteEventArgs tik)
        {
            if (tik.Goods.Equals(m_Goods))
            {
                // A match triggers a full rebuild of all rows, not just the fields the tick
                // changed.
                OnGoodsChanged();
            }
        }

        /// <summary>
        /// This rebuilds every cell from m_Goods; no earlier cell content is reused. A null m_Goods
        /// clears the card instead. A call from another thread is marshalled to the UI thread
        /// once the handle exists, so the cells never change while the card paints.
        /// </summary>
        private void OnGoodsChanged()
        {
            // Re-entering through Invoke and then returning means the body below runs exactly
            // once, on the UI thread. The original caller blocks until that run finishes.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new MethodInvoker(OnGoodsChanged));
                return;
            }
            if (m_Goods != null)
            {
                // Caption is "Name(Code)"; for example, name ABC with code 123 gives "ABC(123)".
                textTableView1.Text = m_Goods.Name + "(" + m_Goods.GoodsCode + ")";
                // Row 0 is the current price, formatted with the instrument's own price rules and
                // coloured by comparison with the previous close.
                textTableView1.Rows[0].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Last, m_Goods);
                textTableView1.Rows[0].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Last, m_Goods.Preclose);
                textTableView1.Rows[1].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Open, m_Goods);
                textTableView1.Rows[1].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Open, m_Goods.Preclose);
                textTableView1.Rows[2].Cells[1].Text = PriceSources.PriceFormat(m_Goods.High, m_Goods);
                textTableView1.Rows[2].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.High, m_Goods.Preclose);
                textTableView1.Rows[3].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Low, m_Goods);
                textTableView1.Rows[3].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Low, m_Goods.Preclose);
                textTableView1.Rows[4].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Preclose, m_Goods);
                // Previous close is the baseline for the other price colours, so it always gets
                // the neutral colour.
                textTableView1.Rows[4].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                // Change and change rate are coloured by their sign relative to zero rather than
                // against the previous close.
                textTableView1.Rows[5].Cells[1].Text = PriceSources.PricePoorFormat(m_Goods.Change, m_Goods);
                textTableView1.Rows[5].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(m_Goods.Change);
                // The boolean passed to PriceRateFormat varies between rows. Change rate,
                // commission ratio, turnover and yield pass true, while volume ratio, PE and PB
                // pass false.
                textTableView1.Rows[6].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.ChangeRate, m_Goods, true);
                textTableView1.Rows[6].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(m_Goods.ChangeRate);
                textTableView1.Rows[7].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Average, m_Goods);
                textTableView1.Rows[7].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Last, m_Goods.Preclose);
                // Row 8 gets only text here, as "askTick/bidTick" from GetPriceSpan. No ForeColor
                // is assigned to it anywhere in this method.
                textTableView1.Rows[8].Cells[1].Text = GetPriceSpan(m_Goods);
                textTableView1.Rows[9].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.TotalVolume, m_Goods);
                textTableView1.Rows[9].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
                textTableView1.Rows[10].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.TotalTurnover, m_Goods);
                textTableView1.Rows[10].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
                textTableView1.Rows[11].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.CommissionedRatio, m_Goods, true);
                textTableView1.Rows[11].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(m_Goods.CommissionedRatio);
                textTableView1.Rows[12].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.VolumeRatio, m_Goods, false);
                // Volume ratio is coloured against 1, the point where current volume equals the
                // reference volume.
                textTableView1.Rows[12].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.VolumeRatio, 1);
                textTableView1.Rows[13].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.InsideVolume, m_Goods);
                textTableView1.Rows[13].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
                textTableView1.Rows[14].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.OutsideVolume, m_Goods);
                textTableView1.Rows[14].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
                textTableView1.Rows[15].Cells[1].Text = PriceSources.PriceFormat(m_Goods.Iep, m_Goods);
                textTableView1.Rows[15].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Iep, m_Goods.Preclose);
                textTableView1.Rows[16].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.Iev, m_Goods);
                textTableView1.Rows[16].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Iev, m_Goods.Preclose);
                // C# matches case labels by value, not by order, so the default block listed first
                // still handles only categories other than W, DW, BB and IW. Each branch rewrites
                // all eight labels in rows 17–24, because a previously shown instrument of another
                // category may have left different labels there.
                switch (m_Goods.Category)
                {
                    default:
                        textTableView1.Rows[17].Cells[0].Text = "换手率";
                        textTableView1.Rows[18].Cells[0].Text = "市盈率";
                        textTableView1.Rows[19].Cells[0].Text = "市净率";
                        textTableView1.Rows[20].Cells[0].Text = "周息率";
                        textTableView1.Rows[21].Cells[0].Text = "流通股本";
                        textTableView1.Rows[22].Cells[0].Text = "流通市值";
                        textTableView1.Rows[23].Cells[0].Text = "年高";
                        textTableView1.Rows[24].Cells[0].Text = "年低";
                        // Stock layout rows 17–24: turnover rate, PE, PB, dividend yield, float
                        // shares, float market value, year high and year low.
                        textTableView1.Rows[17].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.TurnoverRate, m_Goods, true);
                        textTableView1.Rows[17].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[18].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.PE, m_Goods, false);
                        textTableView1.Rows[18].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[19].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.PB, m_Goods, false);
                        textTableView1.Rows[19].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[20].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.DividendYield, m_Goods, true);
                        textTableView1.Rows[20].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[21].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.NegotiableShares, m_Goods);
                        textTableView1.Rows[21].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        // Float market value is the only figure here that uses AmountFormat; float
                        // shares above uses VolumeFormat.
                        textTableView1.Rows[22].Cells[1].Text = PriceSources.AmountFormat(m_Goods.NegotiableMarketValue, m_Goods);
                        textTableView1.Rows[22].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[23].Cells[1].Text = PriceSources.PriceFormat(m_Goods.YearHigh, m_Goods);
                        // Year high and low are coloured against the previous close, like the
                        // intraday prices in rows 0–3.
                        textTableView1.Rows[23].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.YearHigh, m_Goods.Preclose);
                        textTableView1.Rows[24].Cells[1].Text = PriceSources.PriceFormat(m_Goods.YearLow, m_Goods);
                        textTableView1.Rows[24].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.YearLow, m_Goods.Preclose);
                        break;
                    // These four categories share one layout. Only rows 17–19 differ, depending on
                    // whether the category is BB.
                    case QuoteCategory.W:
                    case QuoteCategory.DW:
                    case QuoteCategory.BB:
                    case QuoteCategory.IW:
                        // BB shows the call price, the distance to it and the leverage ratio. The
                        // other three categories show delta, the leverage ratio and the effective
                        // leverage instead.
                        if (m_Goods.Category == QuoteCategory.BB)
                        {
                            textTableView1.Rows[17].Cells[0].Text = "收回价";
                            textTableView1.Rows[18].Cells[0].Text = "距收回价";
                            textTableView1.Rows[19].Cells[0].Text = "杠杆比率";
                            textTableView1.Rows[17].Cells[1].Text = PriceSources.PriceFormat(m_Goods.CallPrice, m_Goods);
                            textTableView1.Rows[17].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                            textTableView1.Rows[18].Cells[1].Text = PriceSources.PriceFormat(m_Goods.ToCallPrice, m_Goods);
                            textTableView1.Rows[18].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                            textTableView1.Rows[19].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.LeverageRate, m_Goods, true);
                            textTableView1.Rows[19].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        }
                        else
                        {
                            textTableView1.Rows[17].Cells[0].Text = "对冲值";
                            textTableView1.Rows[18].Cells[0].Text = "杠杆比率";
                            textTableView1.Rows[19].Cells[0].Text = "实际杠杆";
                            textTableView1.Rows[17].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.Delta, m_Goods, true);
                            textTableView1.Rows[17].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                            textTableView1.Rows[18].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.LeverageRate, m_Goods, true);
                            textTableView1.Rows[18].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                            textTableView1.Rows[19].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.RealLeverageRate, m_Goods, true);
                            textTableView1.Rows[19].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        }
                        // Rows 20–24 are shared by all four warrant-style categories: breakeven,
                        // underlying price, underlying change, conversion ratio and premium.
                        textTableView1.Rows[20].Cells[0].Text = "打和点";
                        textTableView1.Rows[21].Cells[0].Text = "正股价格";
                        textTableView1.Rows[22].Cells[0].Text = "正股涨跌";
                        textTableView1.Rows[23].Cells[0].Text = "等价比率";
                        textTableView1.Rows[24].Cells[0].Text = "溢价率";
                        // Breakeven is written with the default ToString, so it does not use the
                        // decimal formatting that PriceSources applies to the other rows.
                        textTableView1.Rows[20].Cells[1].Text = m_Goods.BreakevenPoint.ToString();
                        textTableView1.Rows[20].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        // Tar holds the underlying instrument; its own price rules (not the
                        // warrant's) format rows 21–22.
                        if (m_Goods.Tar != null)
                        {
                            var newTarLast = m_Goods.Tar.Last;
                            // A zero last price (no trade yet) falls back to the underlying's
                            // previous close. Example: Last 0 and Preclose 10.5 show 10.5, which
                            // is then coloured by comparing 10.5 with itself.
                            if (newTarLast == 0) newTarLast = m_Goods.Tar.Preclose;
                            textTableView1.Rows[21].Cells[1].Text = PriceSources.PriceFormat(newTarLast, m_Goods.Tar);
                            textTableView1.Rows[21].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(newTarLast, m_Goods.Tar.Preclose);
                            textTableView1.Rows[22].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.Tar.ChangeRate, m_Goods.Tar, true);
                            // Underlying change rate is coloured against 0 through CalcColor, not
                            // CalcColorByZero.
                            textTableView1.Rows[22].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Tar.ChangeRate, 0);
                        }
                        else
                        {
                            // Without an underlying, only the text is blanked; these cells keep
                            // whatever ForeColor the previous redraw gave them.
                            textTableView1.Rows[21].Cells[1].Text = string.Empty;
                            textTableView1.Rows[22].Cells[1].Text = string.Empty;
                        }
                        // Appends a localized arrow looked up by key, e.g. PriceArrow value X
                        // reads resource "WarrantPriceArrow_X". A missing key returns null, which
                        // concatenates as empty and leaves a trailing space.
                        textTableView1.Rows[23].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.EquivalenceRatio, m_Goods, true) + " " + Properties.Resources.ResourceManager.GetString("WarrantPriceArrow_" + m_Goods.PriceArrow);
                        textTableView1.Rows[23].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        textTableView1.Rows[24].Cells[1].Text = PriceSources.PriceRateFormat(m_Goods.PremiumRate, m_Goods, true);
                        textTableView1.Rows[24].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
                        break;
                }
                // Invoke needs a window handle, so the handle check stops it from being called
                // before the control exists. Once it exists, this method already runs on the UI
                // thread.
                if (IsHandleCreated && InvokeRequired)
                {
                    Invoke(new MethodInvoker(Refresh));
                }
                else
                {
                    Refresh();
                }
            }
            else
            {
                // Reached when Goods was cleared from another thread between the call and this
                // run; clearing keeps the card consistent with the null field.
                QuoteClear();
            }
        }

        ///<summary>推算最小叫价单位</summary>
        /// <remarks>
        /// <para>0.01～0.25 -- 0.001</para>
        /// <para>0.25～0.5 -- 0.005</para>
        /// <para>0.5～10 -- 0.010</para>
        /// <para>10～20 -- 0.020</para>
        /// <para>20～100 -- 0.050</para>
        /// <para>100～200 -- 0.100</para>
        /// <para>200～500 -- 0.200</para>
        /// <para>500～1000 -- 0.500</para>
        /// <para>1000～2000 -- 1.000</para>
        /// <para>2000～5000 -- 2.000</para>
        /// <para>5000-9995 -- 5.000</para>
        /// </remarks>
        /// <param name="goods">要推算的商品</param>
        private static string GetPriceSpan(QuoteGoods goods)
        {
            // Finds the ask-side tick size by walking the depth from level index 4 down to 1 and
            // using the first positive price. Index 0 is never consulted. If no level qualifies,
            // it falls back to goods.Bid.
            string strAskPrice = "";
            double price = 0;
            if (goods.AskList != null && goods.AskList.Count >= 5)
            {
                // The price is turned into a string and parsed back. A failed parse sets price to
                // 0, which the check below skips, so no stale value carries over between levels.
                double.TryParse(goods.AskList[4].Price.ToString(), out price);
                if (price > 0)
                {
                    strAskPrice = GetMinQPrice(price);
                }
            }
            // Each later check runs only while no size has been found yet, so the deepest positive
            // level wins. Example: five levels with index 4 priced at 12.4 gives "0.020".
            if (string.IsNullOrEmpty(strAskPrice) && goods.AskList != null && goods.AskList.Count >= 4)
            {
                double.TryParse(goods.AskList[3].Price.ToString(), out price);
                if (price > 0)
                {
                    strAskPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strAskPrice) && goods.AskList != null && goods.AskList.Count >= 3)
            {
                double.TryParse(goods.AskList[2].Price.ToString(), out price);
                if (price > 0)
                {
                    strAskPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strAskPrice) && goods.AskList != null && goods.AskList.Count >= 2)
            {
                double.TryParse(goods.AskList[1].Price.ToString(), out price);
                if (price > 0)
                {
                    strAskPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strAskPrice))
            {
                double.TryParse(goods.Bid.ToString(), out price);
                if (price > 0)
                {
                    strAskPrice = GetMinQPrice(price);
                }
            }

            // Bid side repeats the same deepest-first search over BidList and falls back to
            // goods.Ask.
            string strBidPrice = "";
            if (goods.BidList != null && goods.BidList.Count >= 5)
            {
                double.TryParse(goods.BidList[4].Price.ToString(), out price);
                if (price > 0)
                {
                    strBidPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strBidPrice) && goods.BidList != null && goods.BidList.Count >= 4)
            {
                double.TryParse(goods.BidList[3].Price.ToString(), out price);
                if (price > 0)
                {
                    strBidPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strBidPrice) && goods.BidList != null && goods.BidList.Count >= 3)
            {
                double.TryParse(goods.BidList[2].Price.ToString(), out price);
                if (price > 0)
                {
                    strBidPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strBidPrice) && goods.BidList != null && goods.BidList.Count >= 2)
            {
                double.TryParse(goods.BidList[1].Price.ToString(), out price);
                if (price > 0)
                {
                    strBidPrice = GetMinQPrice(price);
                }
            }
            if (string.IsNullOrEmpty(strBidPrice))
            {
                double.TryParse(goods.Ask.ToString(), out price);
                if (price > 0)
                {
                    strBidPrice = GetMinQPrice(price);
                }
            }

            // Either side stays empty when no positive price is found. Example: ask 12.4 and bid
            // 9.8 give "0.020/0.010", and no prices at all give "/".
            return strAskPrice + "/" + strBidPrice;
        }

        /// <summary>
        /// 获取最小价位
        /// </summary>
        public static string GetMinQPrice(double value)
        {
            // Bands are half-open, with the lower bound included and the upper excluded. Example:
            // 19.99 returns "0.020", while 20 returns "0.050".
            if (value >= 0.01 && value < 0.25)
            {
                return "0.001";
            }
            // The boundary value 0.25 falls here and returns "0.005", not "0.001".
            if (value >= 0.25 && value < 0.5)
            {
                return "0.005";
            }
            if (value >= 0.5 && value < 10)
            {
                return "0.010";
            }
            if (value >= 10 && value < 20)
            {
                return "0.020";
            }
            if (value >= 20 && value < 100)
            {
                return "0.050";
            }
            if (value >= 100 && value < 200)
            {
                return "0.100";
            }
            if (value >= 200 && value < 500)
            {
                return "0.200";
            }
            if (value >= 500 && value < 1000)
            {
                return "0.500";
            }
            if (value >= 1000 && value < 2000)
            {
                return "1.000";
            }
            if (value >= 2000 && value < 5000)
            {
                return "2.000";
            }
            // The top band stops below 9995, so 9995 and anything higher fall through to "0".
            if (value >= 5000 && value < 9995)
            {
                return "5.000";
            }
            // Values below 0.01, zero, negatives, NaN and prices from 9995 up all reach this line
            // and return "0".
            return "0";
        }
    }
}
