/*
 * Shows a bid/ask board for one quoted instrument in an eight-row, two-column table: row 0 holds
 * bid and ask prices, row 1 the bid/ask volume share, rows 2 to 6 five depth levels, and row 7 the
 * outside-volume share. Setting Goods, or passing a matching tick to UpdateTik or UpdateLastTik,
 * runs OnGoodsChanged, which re-reads every value from the stored QuoteGoods, writes the cell
 * texts and the bar widths buywidth and drawwidth, then refreshes. While a goods object is set,
 * the CustomDrawRow handler paints rows 1 and 7 as gradient bars from those widths. QuoteClear, or
 * setting Goods to null, blanks every cell and turns the custom painting off.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zalrilia.Apis.Data;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;

namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 报价牌
    /// </summary>
    public partial class HKPriceBoard : UserControl
    {
        public HKPriceBoard()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it indexes the designer-built columns
            // and rows and creates the m_Linear brush that row 7 painting needs.
            PriceColorInit();
        }

        private void PriceColorInit()
        {
            textTableView1.Columns[0].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
            textTableView1.Columns[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
            textTableView1.Rows[0].Cells[0].Appearance.Font = PriceSources.MagnifyNumberFont;
            textTableView1.Rows[0].Cells[1].Appearance.Font = PriceSources.MagnifyNumberFont;

            // The brush rectangle is one pixel wide and 20 pixels tall scaled by ScaleUI.Y, so the
            // vertical gradient spans that height; with a scale of 1.5 it is 30 pixels.
            Rectangle rect = new Rectangle(0, 0, 1, (int)(20 * ApplicationParamater.ScaleUI.Y));
            // Pink and Red are placeholders, since row 7 painting assigns LinearColors before
            // every fill; Dispose releases this brush.
            m_Linear = new LinearGradientBrush( rect, Color.Pink, Color.Red, LinearGradientMode.Vertical );
        }


        /// <summary>
        /// 买盘起始颜色
        /// </summary>
        private Color m_buystartColor = Color.FromArgb( 0xE1, 0x87, 0x3D, 0x89 );

        /// <summary>
        /// 买盘结束颜色
        /// </summary>
        private Color m_buyendColor = Color.FromArgb( 0xE1, 220, 181, 220 );

        /// <summary>
        /// 卖盘起始颜色
        /// </summary>
        private Color m_sellstartColor = Color.FromArgb( 0xE1, 0x40, 0x95, 0x8F );

        /// <summary>
        /// 卖盘结束颜色
        /// </summary>
        private Color m_sellendColor = Color.FromArgb( 0xE1, 180, 225, 228 );

        /// <summary>
        /// Pixel width of the buy bar in row 1, set by OnGoodsChanged from the bid share and the
        /// table width at that moment, so a resize has no effect until the next update.
        /// </summary>
        int buywidth;

        /// <summary>
        /// Pixel width of the right-hand bar in row 7, taken from the outside-volume share in the
        /// same way as buywidth.
        /// </summary>
        int drawwidth;

        LinearGradientBrush m_Linear;

        /// <summary>
        /// 品种
        /// </summary>
        private QuoteGoods m_Goods;

        /// <summary>
        /// Tells the designer that null is the default, so it does not write out a null value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public QuoteGoods Goods
        {
            get { return m_Goods; }
            set
            {
                // A null value does not just store null; it goes through QuoteClear, which also
                // blanks every cell and repaints.
                if (value != null)
                {
                    m_Goods = value;
                    OnGoodsChanged();
                }
                else QuoteClear();
            }
        }

        public void QuoteClear()
        {
            // Clearing the field first makes CustomDrawRow return early, so the blanked rows are
            // drawn by the table without the bars.
            m_Goods = null;

            foreach (TextTableViewRow r in textTableView1.Rows)
            {
                r.Cells[1].Text = string.Empty;
                r.Cells[0].Text = string.Empty;
            }

            // Refresh is marshalled to the UI thread when called from another thread once the
            // handle exists; Invoke blocks until the repaint is done.
            if (IsHandleCreated && InvokeRequired)
                Invoke(new MethodInvoker(Refresh));
            else
                Refresh();
        }

        private void textTableView1_CustomDrawRow(object sender, TextTableViewCustomDrawRowEventArgs e)
        {
            #region 买卖牌
            // With no instrument there are no widths or volumes to draw, so every row falls back
            // to the table's normal drawing.
            if (m_Goods == null) return;

            if (e.RowIndex == 1)
            {
                // buyCell and sellCell are the same one-pixel-wide strip covering the row height;
                // they only set the extent of the vertical gradients, so either serves for both
                // sides.
                RectangleF buyCell = new RectangleF(0, e.ClipBound.Y, 1, e.ClipBound.Height);
                RectangleF sellCell = new RectangleF(0, e.ClipBound.Y, 1, e.ClipBound.Height);
                RectangleF buyBack = new RectangleF(0, e.ClipBound.Y, buywidth, e.ClipBound.Height);
                // The sell area starts where the buy bar ends: with width 300 and buywidth 225 it
                // covers x 225 to 300, 75 pixels.
                RectangleF sellBack = new RectangleF(buywidth, e.ClipBound.Y, textTableView1.Width - buywidth, e.ClipBound.Height);

                // 买
                using ( LinearGradientBrush linear = new LinearGradientBrush(sellCell, m_buyendColor, m_buystartColor, LinearGradientMode.Vertical))
                using ( Pen pen = new Pen(linear, 2))
                {
                    using (LinearGradientBrush buyLinear = new LinearGradientBrush(buyCell, m_buystartColor, m_buyendColor, LinearGradientMode.Vertical))
                    {
                        // Shrinks the bar by one pixel on every side, so a 225 by 20 area becomes
                        // 223 by 18 starting at (1, Y+1); the outline is drawn on this same shrunk
                        // rectangle.
                        buyBack.Inflate(-1, -1);
                        e.Graphics.FillRectangle(buyLinear, buyBack);
                    }
                    e.Graphics.DrawRectangle(pen, buyBack.X, buyBack.Y, buyBack.Width, buyBack.Height);
                }

                // 卖
                using ( LinearGradientBrush sellLinear = new LinearGradientBrush( sellCell, m_sellendColor, m_sellstartColor, LinearGradientMode.Vertical ) )
                using ( Pen sellpen = new Pen( sellLinear, 2 ) )
                {
                    using ( LinearGradientBrush sellLinear1 = new LinearGradientBrush( buyCell, m_sellstartColor, m_sellendColor, LinearGradientMode.Vertical ) )
                    {
                        sellBack.Inflate( -1, -1 );
                        e.Graphics.FillRectangle( sellLinear1, sellBack );
                    }
                    e.Graphics.DrawRectangle( sellpen, sellBack.X, sellBack.Y, sellBack.Width, sellBack.Height );
                }

                Font fo = PriceSources.StateFont;
                using (SolidBrush solidBrush = new SolidBrush(PriceSources.DefaultColor.Normal))
                using ( StringFormat sf = new StringFormat( StringFormatFlags.NoWrap ) )
                {
                    sf.Alignment = StringAlignment.Near;
                    // The percentage texts are drawn over the bars in fixed halves of the width,
                    // not over the bar areas, with the buy text at the left edge of the left half.
                    buyBack = new RectangleF( 0, e.ClipBound.Y, textTableView1.Width / 2, e.ClipBound.Height );
                    // Centers the text vertically; fo.Height is an int, so with a row height of 20
                    // and font height 15 the offset is 10 minus 7, that is 3.
                    buyBack.Offset( 0, e.ClipBound.Height / 2f - fo.Height / 2 );
                    e.Graphics.DrawString( e.Row.Cells[0].Text, fo, solidBrush, buyBack, sf );

                    // The sell text is right-aligned in the right half, so it ends at the
                    // control's right edge.
                    sf.Alignment = StringAlignment.Far;
                    sellBack = new RectangleF( textTableView1.Width/2, e.ClipBound.Y, textTableView1.Width / 2, e.ClipBound.Height );
                    sellBack.Offset( 0, e.ClipBound.Height / 2f - fo.Height / 2 );
                    e.Graphics.DrawString( e.Row.Cells[1].Text, fo, solidBrush, sellBack, sf );
                }
                
                e.Handled = true;
            }
            #endregion

            #region 多空力道
            else if (e.RowIndex == 7)
            {
                // The Down color fills the whole row first; the Up segment painted afterwards
                // covers the right-hand drawwidth pixels, so the share stays in Down.
                Color left_color = PriceSources.DefaultColor.Down;

                RectangleF up_cell = new RectangleF(e.ClipBound.X, e.ClipBound.Y + 2, textTableView1.Width, e.ClipBound.Height - 3);
                // Each bar is painted twice: the full rectangle with a color-to-DimGray gradient,
                // then the rectangle shrunk by one pixel with a black-to-color gradient, leaving a
                // one-pixel rim.
                m_Linear.LinearColors = new Color[2] { left_color, Color.DimGray };
                e.Graphics.FillRectangle(m_Linear, up_cell);
                up_cell.Inflate(-1, -1);
                m_Linear.LinearColors = new Color[3] { Color.Black, left_color, left_color };
                e.Graphics.FillRectangle(m_Linear, up_cell);

                left_color = PriceSources.DefaultColor.Up;
                // Anchored to the right edge: with width 300 and drawwidth 180 the Up bar spans x
                // 120 to 300.
                RectangleF down_cell = new RectangleF(textTableView1.Width - drawwidth, e.ClipBound.Y + 2, drawwidth, e.ClipBound.Height - 3);
                m_Linear.LinearColors = new Color[2] { left_color, Color.DimGray };
                e.Graphics.FillRectangle(m_Linear, down_cell);
                down_cell.Inflate(-1, -1);
                m_Linear.LinearColors = new Color[3] { Color.Black, left_color, left_color };
                e.Graphics.FillRectangle(m_Linear, down_cell);

                RectangleF buyBack = RectangleF.Empty, sellBack = RectangleF.Empty;

                Font fo = PriceSources.StateFont;
                using (SolidBrush solidBrush = new SolidBrush(PriceSources.DefaultColor.Normal))
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sf.Alignment = StringAlignment.Near;
                    buyBack = new RectangleF(0, e.ClipBound.Y, textTableView1.Width / 2, e.ClipBound.Height);
                    buyBack.Offset(0, e.ClipBound.Height / 2f - fo.Height / 2);
                    // Row 7 shows the raw inside and outside volumes, not the percentage text
                    // OnGoodsChanged stores in its cells.
                    string txt = PriceSources.VolumeFormat(m_Goods.InsideVolume, m_Goods);
                    e.Graphics.DrawString(txt, fo, solidBrush, buyBack, sf);

                    sf.Alignment = StringAlignment.Far;
                    sellBack = new RectangleF(textTableView1.Width / 2, e.ClipBound.Y, textTableView1.Width / 2, e.ClipBound.Height);
                    sellBack.Offset(0, e.ClipBound.Height / 2f - fo.Height / 2);
                    txt = PriceSources.VolumeFormat(m_Goods.OutsideVolume, m_Goods);
                    e.Graphics.DrawString(txt, fo, solidBrush, sellBack, sf);
                }

                e.Handled = true;
            }
            #endregion
        }

        public void UpdateLastTik(LastTikQuote lastTik)
        {
            // Ticks for other instruments are ignored; for a match the tick's own values are not
            // read, and the board is rebuilt from the stored m_Goods.
            if (lastTik.Goods.Equals(m_Goods))
            {
                OnGoodsChanged();
            }
        }

        public void UpdateTik(UpdateTikQuoteEventArgs tik)
        {
            if (tik.Goods.Equals(m_Goods))
            {
                OnGoodsChanged();
            }
        }

        /// <summary>
        /// 报价数据有更新
        /// </summary>
        private void OnGoodsChanged()
        {
            // A tick from another thread is marshalled to the UI thread once the handle exists, so
            // the cells and bar widths never change while the board paints.
            if (IsHandleCreated && InvokeRequired)
            {
                // Re-enters this method on the UI thread and returns, so the update below runs
                // once, on that thread only.
                Invoke(new MethodInvoker(OnGoodsChanged));
                return;
            }
            if (m_Goods != null)
            {
                #region 买卖价
                // The bid and ask texts take their color from CalcColor against the previous close
                // Preclose.
                textTableView1.Rows[0].Cells[0].Text = PriceSources.AmountFormat(m_Goods.Bid, m_Goods);
                textTableView1.Rows[0].Cells[0].Appearance.HAlignment = StringAlignment.Center;
                textTableView1.Rows[0].Cells[0].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Bid, m_Goods.Preclose);
                textTableView1.Rows[0].Cells[1].Text = PriceSources.AmountFormat(m_Goods.Ask, m_Goods);
                textTableView1.Rows[0].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(m_Goods.Ask, m_Goods.Preclose);
                textTableView1.Rows[0].Cells[1].Appearance.HAlignment = StringAlignment.Center;
                #endregion

                #region 买卖盘
                // The share is recomputed on every update, so row 1 text and buywidth always
                // belong to this instrument: one side without volume gives 100/0, and no volume
                // on either side gives 0, as row 7 does.
                {
                    decimal total = m_Goods.BidVolume + m_Goods.AskVolume;
                    decimal buypercent = total == 0 ? 0 : m_Goods.BidVolume / total;
                    // Decimal.Round keeps one decimal with midpoint-to-even rounding: BidVolume 2
                    // and AskVolume 1 give 66.666... and so 66.7, with 33.3 for the ask side.
                    decimal leftPercent = Decimal.Round(buypercent*100, 1);
                    textTableView1.Rows[1].Cells[0].Text = PriceSources.PriceRateFormat(leftPercent, m_Goods, true);
                    textTableView1.Rows[1].Cells[0].Appearance.HAlignment = StringAlignment.Center;
                    textTableView1.Rows[1].Cells[1].Text = PriceSources.PriceRateFormat(100m - leftPercent, m_Goods, true);
                    textTableView1.Rows[1].Cells[1].Appearance.HAlignment = StringAlignment.Center;
                    // The cast truncates: width 300 at 66.7 percent gives 200.1, so buywidth is
                    // 200.
                    buywidth = (int)(textTableView1.Width * leftPercent / 100m);
                }
                #endregion

                #region 买卖价盘
                // Needs at least five entries; when a list is null the depth cells on that side
                // keep their previous text.
                if (m_Goods.BidList != null)
                {
                    // Each depth cell is the formatted volume, a space and the order count padded
                    // to three characters, so an order count of 7 reads "  7".
                    textTableView1.Rows[2].Cells[0].Text = PriceSources.VolumeFormat(m_Goods.BidList[0].Volume, m_Goods) + " " +
                        m_Goods.BidList[0].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[3].Cells[0].Text = PriceSources.VolumeFormat(m_Goods.BidList[1].Volume, m_Goods) + " " +
                        m_Goods.BidList[1].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[4].Cells[0].Text = PriceSources.VolumeFormat(m_Goods.BidList[2].Volume, m_Goods) + " " +
                        m_Goods.BidList[2].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[5].Cells[0].Text = PriceSources.VolumeFormat(m_Goods.BidList[3].Volume, m_Goods) + " " +
                        m_Goods.BidList[3].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[6].Cells[0].Text = PriceSources.VolumeFormat(m_Goods.BidList[4].Volume, m_Goods) + " " +
                        m_Goods.BidList[4].Order.ToString().PadLeft(3, ' ');
                }

                if (m_Goods.AskList != null)
                {
                    textTableView1.Rows[2].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.AskList[0].Volume, m_Goods) + " " +
                        m_Goods.AskList[0].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[3].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.AskList[1].Volume, m_Goods) + " " +
                        m_Goods.AskList[1].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[4].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.AskList[2].Volume, m_Goods) + " " +
                        m_Goods.AskList[2].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[5].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.AskList[3].Volume, m_Goods) + " " +
                        m_Goods.AskList[3].Order.ToString().PadLeft(3, ' ');
                    textTableView1.Rows[6].Cells[1].Text = PriceSources.VolumeFormat(m_Goods.AskList[4].Volume, m_Goods) + " " +
                        m_Goods.AskList[4].Order.ToString().PadLeft(3, ' ');
                }

                // The share is not rounded: OutsideVolume 600 of TotalVolume 1000 gives 60 and 40;
                // the cast to decimal keeps the division from truncating to a whole number.
                decimal percent = m_Goods.TotalVolume == 0 ? 0 : (decimal)m_Goods.OutsideVolume * 1 / m_Goods.TotalVolume * 100;
                textTableView1.Rows[7].Cells[0].Text = PriceSources.PriceRateFormat(percent, m_Goods, true);
                textTableView1.Rows[7].Cells[1].Text = PriceSources.PriceRateFormat(100 - percent, m_Goods, true);
                // With width 300 and percent 60 this gives 180 pixels for the right-hand Up bar in
                // row 7.
                drawwidth = (int)(textTableView1.Width * percent / 100);
                #endregion

                if (IsHandleCreated && InvokeRequired)
                    Invoke(new MethodInvoker(Refresh));
                else
                    Refresh();
            }
            else QuoteClear();
        }
    }
}
