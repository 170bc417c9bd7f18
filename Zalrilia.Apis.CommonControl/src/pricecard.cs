/*
 * Shows a quote card for one QuoteGoods: a four-column TextTableView whose rows are rebuilt to
 * suit the goods' QuoteCategory and then filled with prices, order-book levels, daily figures and
 * fundamentals. Setting Goods, or calling RefreshGoods, runs OnQuoteCategoryChanged. That method
 * clears the table, adds a caption row and the category's label rows, and sets the control height.
 * FillGoods then writes values into cells 1 and 3 at the same row offsets the layout used. Tick
 * callbacks refill only for the displayed goods, and textTableView1_CustomDrawRow paints row 0 and
 * sometimes row 1 once the initialized flag is set. Each New* labelling helper and its Fill*
 * writer are paired by row index, so a layout change needs the matching fill change.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Zalrilia.Apis.Common;
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;

namespace Zalrilia.Apis.CommonControl
{
	/// <summary>
	/// 行情价格卡控件
	/// </summary>
	public class PriceCard : System.Windows.Forms.UserControl, IQuoteGoodsUpdateTik
	{
        /// <summary>
        /// The only child control; every label and value lives in its Rows[i].Cells[j]. In
        /// four-cell rows, columns 0 and 2 hold labels and columns 1 and 3 hold values.
        /// </summary>
        private Zalrilia.Apis.CommonControl.TextTableView textTableView1;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Brush, pen and string format shared by DrawHead and DrawBaseBidAndAsk. Their color and
		/// alignment are reassigned during each draw, so every draw step sets what it needs before
		/// use. They are created in the constructor and released in Dispose.
		/// </summary>
		private System.Drawing.SolidBrush m_ForeBrush;
		private System.Drawing.Pen m_Pen;
		private System.Drawing.StringFormat m_StringFormat;

		private Zalrilia.Apis.Data.QuoteGoods m_Goods;
		/// <summary>
		/// A null value, or one that Equals the current goods, is ignored, so assigning the same
		/// goods again does not rebuild the card; RefreshGoods forces a rebuild.
		/// </summary>
		[DefaultValue(null)]
		public Zalrilia.Apis.Data.QuoteGoods Goods
		{
			get{ return(m_Goods);}
			set
			{
				if(value != null && ! value.Equals(m_Goods))
				{
					// The category is stored before OnGoodsChanged runs, because both the layout
					// switch and the fill switch read m_QuoteCategory rather than the goods.
					m_QuoteCategory = value.Category;
					m_Goods = value;

					this.OnGoodsChanged();
				}
			}
		}

		/// <summary>
		/// Base row height in unscaled pixels. It is static, so every PriceCard shares it.
		/// RowHeight and CaptionHeight scale it by ApplicationParamater.ScaleUI.Y and truncate:
		/// with Y = 1.25 a row is (int)22.5 = 22, and the caption is (int)((18+4)*1.25) = (int)27.5
		/// = 27.
		/// </summary>
		private static int m_RowHeight = 18;
		
		protected int RowHeight
		{
			get { return((int)(m_RowHeight * ApplicationParamater.ScaleUI.Y)); }
		}
		
		protected int CaptionHeight
		{
			get { return((int)((m_RowHeight+4) * ApplicationParamater.ScaleUI.Y)); }
		}

		private bool m_RowAutoHeight;
		/// <summary>
		/// Every assignment reapplies row heights through OnRowAutoHeightChanged, even when the
		/// value does not change.
		/// </summary>
		public bool RowAutoHeight
		{
			get
			{
				return m_RowAutoHeight;
			}
			set
			{
				m_RowAutoHeight = value;
				OnRowAutoHeightChanged();
			}
		}

		/// <summary>
		/// Auto mode gives every row except the caption a height of -1 and docks the table to fill
		/// the control. Otherwise every row except the caption gets the fixed scaled RowHeight, the
		/// table is anchored instead of docked, and the control takes the table's height.
		/// </summary>
		private void OnRowAutoHeightChanged()
		{
			if(m_RowAutoHeight)
			{
				ChangeRowHeight(-1);
				textTableView1.RowAutoHeight = true;
				textTableView1.Dock = DockStyle.Fill;
			}
			else
			{
				// This includes the taller first data rows built by BuildIndexLast and
				// NewBaseBuyAndSell, which are set to the same RowHeight as the rest.
				ChangeRowHeight(this.RowHeight);
				textTableView1.RowAutoHeight = false;
				textTableView1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this.Height = textTableView1.Height;
			}
		}

		/// <summary>
		/// The loop starts at index 1 so the caption row keeps the height it was built with.
		/// </summary>
		private void ChangeRowHeight(int rowHeight)
		{
			for(int i = 1; i < textTableView1.Rows.Count; i++)
			{
				TextTableViewRow row = textTableView1.Rows[i];
				row.Height = rowHeight;
			}
		}

#region 对象的生命周期
		
		/// <summary>
		/// Runs the designer layout first, then creates the drawing objects, widens label columns 0
		/// and 2 and sets per-column fonts. Outside design mode it replaces the designer's five
		/// sample rows with the layout for m_QuoteCategory, which still holds its default value
		/// because no goods has been assigned yet.
		/// </summary>
		public PriceCard()
		{
			// 该调用是 Windows.Forms 窗体设计器所必需的。
			InitializeComponent();

			m_ForeBrush = new System.Drawing.SolidBrush(this.ForeColor);
			m_Pen = new System.Drawing.Pen(this.ForeColor);
			m_StringFormat = (StringFormat) StringFormat.GenericDefault.Clone();
			// NoWrap together with EllipsisWord keeps each painted string on one line and trims it
			// with an ellipsis when the bound is too narrow.
			m_StringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			m_StringFormat.Trimming = StringTrimming.EllipsisWord;

			// Both label columns become 47 scaled pixels wide; for example, ScaleUI.X = 1.5 gives
			// (int)70.5 = 70.
			this.textTableView1.Columns[0].Width = (int)(47 * ApplicationParamater.ScaleUI.X);
			this.textTableView1.Columns[2].Width = (int)(47 * ApplicationParamater.ScaleUI.X);

			// 初始化字体
			this.textTableView1.Columns[0].Appearance.Font = PriceSources.RowHeadFont;
			this.textTableView1.Columns[1].Appearance.Font = PriceSources.RowValueFont;
			this.textTableView1.Columns[2].Appearance.Font = PriceSources.RowHeadFont;
			this.textTableView1.Columns[3].Appearance.Font = PriceSources.RowValueFont;

			if(! this.DesignMode)
				this.OnQuoteCategoryChanged();
		}

		/// <summary>
		/// Category of the current goods, copied only in the Goods setter. It selects both the row
		/// layout in OnQuoteCategoryChanged and the values in FillGoods, so those two switches must
		/// agree case by case.
		/// </summary>
		private QuoteCategory m_QuoteCategory;

#endregion

#region 商品报价数据流的事件处理（IQuoteStream）

		/// <summary>
		/// For a tick on the displayed goods, refills every value from m_Goods, not only the
		/// changed ones; ticks for other goods are ignored. Equals is called on lastTik.Goods, so
		/// that reference must not be null.
		/// </summary>
		public void UpdateLastTik(LastTikQuote lastTik)
		{
			if(lastTik.Goods.Equals(m_Goods))
			{
				this.FillGoods();
			}
		}		
		
		/// <summary>
		/// Incremental ticks follow the same rule as UpdateLastTik: only a matching goods leads to
		/// FillGoods.
		/// </summary>
		public void UpdateTik(UpdateTikQuoteEventArgs tik)
		{
			if(tik.Goods.Equals(m_Goods))
				this.FillGoods();
		}

		/// <summary>
		/// Rebuilds the empty layout, which discards every value cell; values come back only on the
		/// next FillGoods.
		/// </summary>
		public void QuoteClear()
		{
			this.OnQuoteCategoryChanged();
		}

#endregion

		/// <summary>
		/// False while OnQuoteCategoryChanged is rebuilding rows, so the custom row painting skips
		/// a half-built table.
		/// </summary>
		private bool initialized;

#region 代码产生的结构区域

		/// <summary>
		/// Clears all rows, rebuilds them for m_QuoteCategory, then sets this.Height to the caption
		/// plus the rows below it. In the stock case, row 0 is the caption, row 1 the commission
		/// row, rows 2–11 the order book, rows 12–17 the daily block and rows 18–20 the stock rows,
		/// giving Height = CaptionHeight + RowHeight*20. Each NewRow call creates the rows that the
		/// following labelling helper writes into, so the order of calls matters.
		/// </summary>
		private void OnQuoteCategoryChanged()
		{
			initialized = false;

			this.textTableView1.Rows.Clear();
			
			// The caption row is always row 0, which FillHead and DrawHead rely on in every
			// layout.
			this.NewHeadRow(this.CaptionHeight);

			switch(m_QuoteCategory)
			{
				// The start rows passed here (2, 12, 18) are the same ones FillGoods passes for
				// these categories.
				case QuoteCategory.Stock:
				case QuoteCategory.LowPriceStock:
				case QuoteCategory.StockB:
				case QuoteCategory.SmallSizeMarket:
					this.NewCommission(this.RowHeight);
					this.NewRow(10, this.RowHeight, 4);
					this.New5CommissionList(2);
					this.NewRow(6, this.RowHeight, 4);
					this.NewVolumePerday(12);
					this.NewRow(3, this.RowHeight, 4);
					this.NewStockChoi(18);
					this.Height = this.CaptionHeight + this.RowHeight*(20);
					break;
				// Same as the stock layout, except that rows 18–20 carry turnover, leverage,
				// value, premium and limit labels from NewWarrantValue.
				case QuoteCategory.IndexStock:
				case QuoteCategory.Bond:
				case QuoteCategory.Warrant:
				case QuoteCategory.LOF:
					this.NewCommission(this.RowHeight);
					this.NewRow(10, this.RowHeight, 4);
					this.New5CommissionList(2);
					this.NewRow(6, this.RowHeight, 4);
					this.NewVolumePerday(12);
					this.NewRow(3, this.RowHeight, 4);
					this.NewWarrantValue(18);
					this.Height = this.CaptionHeight + this.RowHeight*(20);
					break;
				// Funds need four trailing rows (18–21) for NewFunds, hence 21 rows below the
				// caption instead of 20.
				case QuoteCategory.ETF:
				case QuoteCategory.Fund:
					this.NewCommission((int)(m_RowHeight * ApplicationParamater.ScaleUI.Y));
					this.NewRow(10, (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y), 4);
					this.New5CommissionList(2);
					this.NewRow(6, (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y), 4);
					this.NewVolumePerday(12);
					this.NewRow(4, (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y), 4);
					this.NewFunds(18);
					this.Height = this.CaptionHeight + this.RowHeight*(21);
					break;
				// Short layout: ask 1 and bid 1 in rows 1–2, then seven futures daily rows 3–9,
				// giving 9 rows below the caption.
				case QuoteCategory.WarrantFutures:
				case QuoteCategory.GuideFutures:
				case QuoteCategory.NothingFutures:
				case QuoteCategory.SpotFutures:
					this.NewRow(2, this.RowHeight, 4);
					this.NewCommissionList(1);
					this.NewRow(7, this.RowHeight, 4);
					this.NewFuturesPerday(3);
					this.Height = this.CaptionHeight + this.RowHeight*(9);
					break;
				// Exchange code "91" gets the five-level book in rows 2–11 and seven futures daily
				// rows 12–18, so Height = CaptionHeight + RowHeight*18. Any other futures uses the
				// base bid/ask layout. This case reads m_Goods.ExchangeCode, so it needs goods to
				// be set.
				case QuoteCategory.Futures:
					//股指期货
					if(m_Goods.ExchangeCode == "91")
					{
						this.NewCommission(this.RowHeight);
						this.NewRow(10, this.RowHeight, 4);
						this.New5CommissionList(2);
						this.NewRow(7, this.RowHeight, 4);
						this.NewFuturesPerday(12);
						this.Height = this.CaptionHeight + this.RowHeight*(18);
					}
					else
						this.BuildLayoutBase();
					break;
				// Index layout: one taller row 1 (30 scaled pixels) for last price and amplitude,
				// then four normal rows 2–5. The height adds that taller row separately from the
				// four RowHeights.
				case QuoteCategory.Index:
					this.BuildIndexLast((int)(30 * ApplicationParamater.ScaleUI.Y));
					this.NewRow(4, (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y), 4);
					this.NewIndexPerday(2);
					this.Height = (int)(30 * ApplicationParamater.ScaleUI.Y) + this.CaptionHeight + this.RowHeight*(4);
					break;
				// Every category not listed above uses the base layout, including Market, Board
				// and SpecialGroup, which the paint handler treats as bid/ask rows.
				default:
					this.BuildLayoutBase();
					break;
			}
			// Set only once all rows exist; Refresh then repaints with custom drawing enabled.
			initialized = true;
			this.Refresh();
		}

		/// <summary>
		/// Labels rows row to row+3 and puts a top border on the first of them to separate it from
		/// the daily block. The caller must already have created those four rows.
		/// </summary>
		private void NewFunds(int row/*添加的位置所在行*/)
		{
			// The border color is taken from the table so the separator matches the other borders.
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}
			textTableView1.Rows[row].Cells[0].Text = "换手";
			textTableView1.Rows[row].Cells[2].Text = "每手";

			textTableView1.Rows[row+1].Cells[0].Text = "净值";
			textTableView1.Rows[row+1].Cells[2].Text = "";

			textTableView1.Rows[row+2].Cells[0].Text = "收益";
			textTableView1.Rows[row+2].Cells[2].Text = "市盈";

			textTableView1.Rows[row+3].Cells[0].Text = "涨停";
			textTableView1.Rows[row+3].Cells[2].Text = "跌停";
		}

		/// <summary>
		/// Labels three rows from row, with a top border on the first; row+2 must exist.
		/// </summary>
		private void NewWarrantValue(int row/*添加的位置所在行*/)
		{
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}
			textTableView1.Rows[row].Cells[0].Text = "换手";
			textTableView1.Rows[row].Cells[2].Text = "杠杆";

			textTableView1.Rows[row+1].Cells[0].Text = "价值";
			textTableView1.Rows[row+1].Cells[2].Text = "溢价";

			textTableView1.Rows[row+2].Cells[0].Text = "涨停";
			textTableView1.Rows[row+2].Cells[2].Text = "跌停";
		}

		/// <summary>
		/// Labels four index daily rows from row. FillIndexPerday is called with a start one row
		/// lower, so its row+1 is this method's row.
		/// </summary>
		private void NewIndexPerday(int row/*添加的位置所在行*/)
		{
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{				
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}			
			textTableView1.Rows[row].Cells[0].Text = "涨跌";
			textTableView1.Rows[row].Cells[2].Text = "最高";

			textTableView1.Rows[row+1].Cells[0].Text = "涨幅";
			textTableView1.Rows[row+1].Cells[2].Text = "最低";

			textTableView1.Rows[row+2].Cells[0].Text = "今开";
			textTableView1.Rows[row+2].Cells[2].Text = "昨收";

			textTableView1.Rows[row+3].Cells[0].Text = "总量";
			textTableView1.Rows[row+3].Cells[2].Text = "总额";
		}

		/// <summary>
		/// Appends the index's first data row, with labels in cells 0 and 2 and empty cells 1 and
		/// 3. FillIndexPerday(1) fills the empty cells with the magnified last price and amplitude.
		/// </summary>
		private void BuildIndexLast(int height)
		{
			TextTableViewRow newRowFirst = new TextTableViewRow();
			newRowFirst.Height = height;

			TextTableViewCell newCellFirst0 = new TextTableViewCell("最新");
			newRowFirst.Cells.Add(newCellFirst0);

			TextTableViewCell newCellFirst1 = new TextTableViewCell();
			newRowFirst.Cells.Add(newCellFirst1);

			TextTableViewCell newCellFirst2 = new TextTableViewCell("振幅");
			newRowFirst.Cells.Add(newCellFirst2);

			TextTableViewCell newCellFirst3 = new TextTableViewCell();
			newRowFirst.Cells.Add(newCellFirst3);
			
			this.textTableView1.Rows.Add(newRowFirst);
		}

		/// <summary>
		/// Labels seven rows from row. The first six match NewVolumePerday; the seventh holds open
		/// interest and its daily change.
		/// </summary>
		private void NewFuturesPerday(int row/*添加的位置所在行*/)
		{
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}
			textTableView1.Rows[row].Cells[0].Text = "现价";
			textTableView1.Rows[row].Cells[2].Text = "今开";

			textTableView1.Rows[row+1].Cells[0].Text = "涨跌";
			textTableView1.Rows[row+1].Cells[2].Text = "最高";

			textTableView1.Rows[row+2].Cells[0].Text = "涨幅";
			textTableView1.Rows[row+2].Cells[2].Text = "最低";

			textTableView1.Rows[row+3].Cells[0].Text = "量比";
			textTableView1.Rows[row+3].Cells[2].Text = "昨收";

			textTableView1.Rows[row+4].Cells[0].Text = "总量";
			textTableView1.Rows[row+4].Cells[2].Text = "总额";

			textTableView1.Rows[row+5].Cells[0].Text = "外盘";
			textTableView1.Rows[row+5].Cells[2].Text = "内盘";

			textTableView1.Rows[row+6].Cells[0].Text = "持仓";
			textTableView1.Rows[row+6].Cells[2].Text = "日增";
		}

		/// <summary>
		/// Base layout: row 1 is a two-cell bid/ask row 45 scaled pixels tall, followed by three
		/// normal four-cell rows 2–4. Height therefore adds the 45-pixel row, the caption and three
		/// RowHeights.
		/// </summary>
		private void BuildLayoutBase()
		{
			//第一，二行
			//第三，四，五，六...行
			this.NewBaseBuyAndSell((int)(45 * ApplicationParamater.ScaleUI.Y));
			// The rows are four cells wide so NewBasePerday and FillBasePerday can address cells 2
			// and 3.
			this.NewRow(3, (int)(m_RowHeight * ApplicationParamater.ScaleUI.Y), 4);
			this.NewBasePerday(2 
			);
			this.Height = (int)(45 * ApplicationParamater.ScaleUI.Y) + this.CaptionHeight + this.RowHeight*(3);
		}
		//行情价格卡增添股票换手行
		private void NewStockChoi(int row/*添加的位置所在行*/)
		{
			// Returns without labelling when row does not exist, that is when Rows.Count is at
			// most row. Once row exists, rows row+1 and row+2 are still assumed present.
			if(textTableView1.Rows.Count < row + 1)
				return;
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}			
			textTableView1.Rows[row].Cells[0].Text = "换手";
			textTableView1.Rows[row].Cells[2].Text = "股本";

			textTableView1.Rows[row+1].Cells[0].Text = "净资";
			textTableView1.Rows[row+1].Cells[2].Text = "流通";

			textTableView1.Rows[row+2].Cells[0].Text = "收益";
			textTableView1.Rows[row+2].Cells[2].Text = "市盈";
		}

		//行情价格卡增添换手行
		private void NewVolumePerday(int row/*添加的位置所在行*/)
		{
			// Labels six daily rows from row, with a top border on the first; rows up to row+5
			// must exist.
			foreach(TextTableViewCell cell in textTableView1.Rows[row].Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Top;
			}
			textTableView1.Rows[row].Cells[0].Text = "现价";
			textTableView1.Rows[row].Cells[2].Text = "今开";

			textTableView1.Rows[row+1].Cells[0].Text = "涨跌";
			textTableView1.Rows[row+1].Cells[2].Text = "最高";

			textTableView1.Rows[row+2].Cells[0].Text = "涨幅";
			textTableView1.Rows[row+2].Cells[2].Text = "最低";

			textTableView1.Rows[row+3].Cells[0].Text = "量比";
			textTableView1.Rows[row+3].Cells[2].Text = "昨收";

			textTableView1.Rows[row+4].Cells[0].Text = "总量";
			textTableView1.Rows[row+4].Cells[2].Text = "总额";

			textTableView1.Rows[row+5].Cells[0].Text = "外盘";
			textTableView1.Rows[row+5].Cells[2].Text = "内盘";
		}

		/// <summary>
		/// Labels ten order-book rows so the best prices meet in the middle. Asks 5 and 4 go at row
		/// and row+1, New3CommissionList covers row+2 to row+7, and bids 4 and 5 go at row+8 and
		/// row+9. With row = 2 this spans rows 2–11.
		/// </summary>
		private void New5CommissionList(int row)
		{
			//委买
			this.NewCommissionList(row, true, 5);
			this.NewCommissionList(row+1,true, 4);
			this.New3CommissionList(row+2);
			//委卖
			this.NewCommissionList(row+8, false, 4);
			this.NewCommissionList(row+9, false, 5);
		}

		/// <summary>
		/// Labels six rows from row: asks 3 and 2, then the ask 1/bid 1 pair at row+2 and row+3,
		/// then bids 2 and 3 at row+4 and row+5.
		/// </summary>
		private void New3CommissionList(int row)
		{
			//委买
			this.NewCommissionList(row, true, 3);
			this.NewCommissionList(row+1,true, 2);
			//实时
			this.NewCommissionList(row+2);
			//委卖
			this.NewCommissionList(row+4, false, 2);
			this.NewCommissionList(row+5, false, 3);
		}

		/// <summary>
		/// Labels ask 1 at row and bid 1 at row+1, with a bottom border under the ask 1 row that
		/// separates the ask side from the bid side.
		/// </summary>
		private void NewCommissionList(int row)
		{
			TextTableViewRow lastRow = this.NewCommissionList(row, true, 1);
			foreach(TextTableViewCell cell in lastRow.Cells)
			{
				cell.Border.Color = textTableView1.Border.Color;
				cell.Border.Sides = BorderSides.Bottom;
			}
			this.NewCommissionList(row+1, false, 1);
		}

		/// <summary>
		/// Sets only the cell 0 label and returns the row so callers can style it. The label is
		/// read from resource key "PriceCardField_" + "Ask" or "Bid" + level; for example, ask true
		/// with level 3 reads PriceCardField_Ask3.
		/// </summary>
		private TextTableViewRow NewCommissionList(int row, bool ask, int level)
		{
			string level_head = "Bid";
			if(ask)
				level_head = "Ask";
			// For the same flag, FillCommissionList reads AskList, so the label and the value side
			// stay consistent.
			textTableView1.Rows[row].Cells[0].Text = Properties.Resources.ResourceManager.GetString("PriceCardField_" + level_head + level);
			return textTableView1.Rows[row];
		}

		/// <summary>
		/// Appends a two-cell row. FillBaseBuyAndSell puts bid and ask text in its cells, and
		/// DrawBaseBidAndAsk paints them side by side.
		/// </summary>
		private void NewBaseBuyAndSell(int height)
		{
			TextTableViewRow newRowFirst = new TextTableViewRow();
			newRowFirst.Height = height;

			TextTableViewCell newCellFirst0 = new TextTableViewCell();
			newRowFirst.Cells.Add(newCellFirst0);

			TextTableViewCell newCellFirst1 = new TextTableViewCell();
			newRowFirst.Cells.Add(newCellFirst1);

			this.textTableView1.Rows.Add(newRowFirst);
		}


		/// <summary>
		/// Labels three base daily rows from row, with no border; the rows must have four cells, as
		/// NewRow gives them.
		/// </summary>
		private void NewBasePerday(
int row/*添加的位置所在行*/)
		{
			textTableView1.Rows[row].Cells[0].Text = "涨跌";
			textTableView1.Rows[row].Cells[2].Text = "最高";		
			textTableView1.Rows[row+1].Cells[0].Text = "涨幅";
			textTableView1.Rows[row+1].Cells[2].Text = "最低";
			textTableView1.Rows[row+2].Cells[0].Text = "今开";
			textTableView1.Rows[row+2].Cells[2].Text = "昨收";
		}

		/// <summary>
		/// Appends the commission row with a bottom border on all four cells. FillCommission(1)
		/// writes its values, so this row must land at index 1.
		/// </summary>
		private void NewCommission(int height)
		{
			TextTableViewRow newRowFirst = new TextTableViewRow();
			newRowFirst.Height = height;

			TextTableViewCell newCellFirst0 = new TextTableViewCell("委比");
			newCellFirst0.Border.Color = textTableView1.Border.Color;
			newCellFirst0.Border.Sides = BorderSides.Bottom;
			newRowFirst.Cells.Add(newCellFirst0);

			TextTableViewCell newCellFirst1 = new TextTableViewCell();
			newCellFirst1.Border.Color = textTableView1.Border.Color;
			newCellFirst1.Border.Sides = BorderSides.Bottom;
			newRowFirst.Cells.Add(newCellFirst1);

			TextTableViewCell newCellFirst2 = new TextTableViewCell("委差");
			newCellFirst2.Border.Color = textTableView1.Border.Color;
			newCellFirst2.Border.Sides = BorderSides.Bottom;
			newRowFirst.Cells.Add(newCellFirst2);

			TextTableViewCell newCellFirst3 = new TextTableViewCell();
			newCellFirst3.Border.Color = textTableView1.Border.Color;
			newCellFirst3.Border.Sides = BorderSides.Bottom;
			newRowFirst.Cells.Add(newCellFirst3);
			
			this.textTableView1.Rows.Add(newRowFirst);
		}

		/// <summary>
		/// Appends the two-cell caption row with placeholder text, which FillHead overwrites and
		/// DrawHead paints.
		/// </summary>
		private void NewHeadRow(int height)
		{
			TextTableViewRow newRowFirst = new TextTableViewRow();
			newRowFirst.Height = height;

			TextTableViewCell newCellFirst0 = new TextTableViewCell("商品名称");
			newRowFirst.Cells.Add(newCellFirst0);

			TextTableViewCell newCellFirst1 = new TextTableViewCell("000000");
			newRowFirst.Cells.Add(newCellFirst1);
			
			this.textTableView1.Rows.Add(newRowFirst);
		}

		/// <summary>
		/// Appends count rows of the given height, each holding cells empty cells; a count of zero
		/// adds nothing.
		/// </summary>
		private void NewRow(int count, int height, int cells)
		{
			TextTableViewRow newRow;

			for(int i = 0; i < count; i++)
			{
				newRow = new TextTableViewRow();
				newRow.Height = height;

				for(int j = 0; j < cells; j++)
				{
					TextTableViewCell newCell = new TextTableViewCell();
					newRow.Cells.Add(newCell);
				}
				this.textTableView1.Rows.Add(newRow);
			}
		}

		/// <summary>
		/// The layout is rebuilt before filling so FillGoods writes into rows that match the new
		/// category.
		/// </summary>
		private void OnGoodsChanged()
		{
			this.QuoteClear();
			this.FillGoods();
		}

		/// <summary>
		/// Writes the header, then the category's value cells at the same row offsets the layout
		/// used, then repaints.
		/// </summary>
		private void FillGoods()
		{
			// A tick from another thread is marshalled to the UI thread once the handle exists, so
			// the cells never change while the card paints or rebuilds its rows.
			if (this.IsHandleCreated && this.InvokeRequired)
			{
				// Invoke blocks the calling thread until the UI thread has run FillGoods. Before
				// the handle exists, the fill runs directly on whichever thread called it.
				this.Invoke(new MethodInvoker(this.FillGoods));
				return;
			}
			// Row 0 exists in every layout, so the header is written for every category.
			this.FillHead();

			switch(m_QuoteCategory)
			{
				//股指期货
				case Zalrilia.Apis.Data.QuoteCategory.Futures:
					// This test must match the exchange-code test in OnQuoteCategoryChanged,
					// because the two branches use different row offsets.
					if(m_Goods.ExchangeCode == "91")
					{
						this.FillCommission(1);
						this.Fill5CommissionList(2);
						this.FillFuturesPerday(12);
					}
					else
					{
						this.FillBaseBuyAndSell();
						this.FillBasePerday(2);
					}
					break;
				//权证期货,透仓期货,无变动期货,现货期货
				case Zalrilia.Apis.Data.QuoteCategory.WarrantFutures:
				case Zalrilia.Apis.Data.QuoteCategory.GuideFutures:
				case Zalrilia.Apis.Data.QuoteCategory.NothingFutures:
				case Zalrilia.Apis.Data.QuoteCategory.SpotFutures:
					// Ask 1/bid 1 go into rows 1–2 and futures daily values into rows 3–9.
					this.FillCommissionList(1);
					this.FillFuturesPerday(3);
					break;
				//股票
				case Zalrilia.Apis.Data.QuoteCategory.Stock:
				case Zalrilia.Apis.Data.QuoteCategory.LowPriceStock:
				case Zalrilia.Apis.Data.QuoteCategory.StockB:
				case Zalrilia.Apis.Data.QuoteCategory.SmallSizeMarket:
					// Row 1 is the commission row, rows 2–11 the book, rows 12–17 the daily values
					// and rows 18–20 the stock figures.
					this.FillCommission(1);
					this.Fill5CommissionList(2);
					this.FillVolumePerday(12);
					this.FillStockChoi(18);
					break;
				//基金
				case Zalrilia.Apis.Data.QuoteCategory.ETF:
				case Zalrilia.Apis.Data.QuoteCategory.Fund:
					this.FillCommission(1);
					this.Fill5CommissionList(2);
					this.FillVolumePerday(12);
					this.FillFunds(18);
					break;
				//权证,债券,LOF基金
				case Zalrilia.Apis.Data.QuoteCategory.IndexStock:
				case Zalrilia.Apis.Data.QuoteCategory.Bond:
				case Zalrilia.Apis.Data.QuoteCategory.Warrant:
				case Zalrilia.Apis.Data.QuoteCategory.LOF:
					this.FillCommission(1);
					this.Fill5CommissionList(2);
					this.FillVolumePerday(12);
					this.FillWarrantValue(18);
					break;
				//指数
				case Zalrilia.Apis.Data.QuoteCategory.Index:
					// Starts at row 1 because the index's taller first row holds last price and
					// amplitude; rows 2–5 hold the rest.
					this.FillIndexPerday(1);
					break;
				// Base layout: bid/ask text in row 1 and daily values in rows 2–4.
				default:
					this.FillBaseBuyAndSell();
					this.FillBasePerday(2);
					break;
			}
            // Once the handle exists this runs on the UI thread (see the top of this method).
            if (this.IsHandleCreated && this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.Refresh));
                return;
            }
            this.Refresh();
        }

		/// <summary>
		/// Writes fund values into rows row and row+2 only.
		/// </summary>
		private void FillFunds(int row)
		{
			//换手
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.TurnoverRate, this.m_Goods, true);
			// Turnover and lot size use the Normal color regardless of direction.
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//每手
			textTableView1.Rows[row].Cells[3].Text = String.Empty + m_Goods.LotSize;
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//收益
			textTableView1.Rows[row+2].Cells[0].Text = "收益" + Properties.Resources.ResourceManager.GetString("FinancialState_" + m_Goods.FinancialState);
			// The 收益 label in cell 0 is rewritten on each fill, with a suffix read from resource
			// key "FinancialState_" + FinancialState.
			textTableView1.Rows[row+2].Cells[1].Text = PriceSources.AmountFormat(this.m_Goods.Eps, this.m_Goods);
			textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//市盈
			textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceRateFormat(this.m_Goods.PE, this.m_Goods, false);
			textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
	}
/// <summary>
/// Row row gets last price and amplitude in the magnified font, centred vertically. Rows row+1 to
/// row+4 get change, high, change rate, low, open, previous close, volume and turnover.
/// </summary>
private void FillIndexPerday(int row)
{
	// Price colors come from PriceSources.CalcColor against Preclose, while change values use
	// CalcColorByZero on their sign.
	textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Last,this.m_Goods);
	textTableView1.Rows[row].Cells[1].Appearance.VAlignment = System.Drawing.StringAlignment.Center;
	textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Last, this.m_Goods.Preclose);
	textTableView1.Rows[row].Cells[1].Appearance.Font = PriceSources.MagnifyNumberFont;

	textTableView1.Rows[row].Cells[3].Text = PriceSources.PriceRateFormat(this.m_Goods.Amplitude, this.m_Goods, true);
	textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row].Cells[3].Appearance.VAlignment = System.Drawing.StringAlignment.Center;
	textTableView1.Rows[row].Cells[3].Appearance.Font = PriceSources.MagnifyNumberFont;


	textTableView1.Rows[row+1].Cells[1].Text = PriceSources.PricePoorFormat(this.m_Goods.Change, this.m_Goods);
	textTableView1.Rows[row+1].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+1].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.Change);
		
	textTableView1.Rows[row+1].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.High,this.m_Goods);
	textTableView1.Rows[row+1].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+1].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.High, this.m_Goods.Preclose);


	textTableView1.Rows[row+2].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.ChangeRate, this.m_Goods, true);
	textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.ChangeRate);
		
	textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Low,this.m_Goods);
	textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Low, this.m_Goods.Preclose);

	
	textTableView1.Rows[row+3].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Open,this.m_Goods);
	textTableView1.Rows[row+3].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+3].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Open, this.m_Goods.Preclose);

	// Previous close is written with no explicit color or alignment here.
	textTableView1.Rows[row+3].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Preclose,this.m_Goods);

	//总量			
	textTableView1.Rows[row+4].Cells[1].Text = PriceSources.VolumeFormat(this.m_Goods.TotalVolume, this.m_Goods);
	textTableView1.Rows[row+4].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+4].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
	//总额
	textTableView1.Rows[row+4].Cells[3].Text = PriceSources.AmountFormat(this.m_Goods.TotalTurnover, this.m_Goods);
	textTableView1.Rows[row+4].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
	textTableView1.Rows[row+4].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
	}

	/// <summary>
	/// Writes futures daily values into seven rows from row. The first six rows match
	/// FillVolumePerday; row+6 adds open interest and its daily change.
	/// </summary>
	private void FillFuturesPerday(int row)
		{
			//现价			
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Last,this.m_Goods);
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Last, this.m_Goods.Preclose);

			//今开
			textTableView1.Rows[row].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Open,this.m_Goods);
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Open, this.m_Goods.Preclose);

			//涨跌
			
			textTableView1.Rows[row+1].Cells[1].Text = PriceSources.PricePoorFormat(this.m_Goods.Change, this.m_Goods);
			textTableView1.Rows[row+1].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.Change);

			//最高
			
			textTableView1.Rows[row+1].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.High,this.m_Goods);
			textTableView1.Rows[row+1].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.High, this.m_Goods.Preclose);

			//涨幅
			
			textTableView1.Rows[row+2].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.ChangeRate, this.m_Goods, true);
			textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.ChangeRate);

			//最低
			
			textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Low,this.m_Goods);
			textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Low, this.m_Goods.Preclose);

			//量比
			
			textTableView1.Rows[row+3].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.VolumeRatio, this.m_Goods, false);
			textTableView1.Rows[row+3].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			// Volume ratio is colored against 1.0 rather than against Preclose.
			textTableView1.Rows[row+3].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.VolumeRatio, 1.0m);

			//昨收
			textTableView1.Rows[row+3].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Preclose,this.m_Goods);

			//总量			
			textTableView1.Rows[row+4].Cells[1].Text =  PriceSources.VolumeFormat(this.m_Goods.TotalVolume, this.m_Goods);
			textTableView1.Rows[row+4].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+4].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

			//总额
			textTableView1.Rows[row+4].Cells[3].Text = PriceSources.AmountFormat(this.m_Goods.TotalTurnover, this.m_Goods);
			textTableView1.Rows[row+4].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+4].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

			//外盘			
			textTableView1.Rows[row+5].Cells[1].Text =  PriceSources.VolumeFormat(this.m_Goods.OutsideVolume, this.m_Goods);
			textTableView1.Rows[row+5].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+5].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Up;

			//内盘
			textTableView1.Rows[row+5].Cells[3].Text = PriceSources.VolumeFormat(this.m_Goods.InsideVolume, this.m_Goods);
			textTableView1.Rows[row+5].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+5].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Down;

			//持仓			
			textTableView1.Rows[row+6].Cells[1].Text =  PriceSources.VolumeFormat(this.m_Goods.OpenInterest, this.m_Goods, false);
			// Open interest passes an extra false argument to VolumeFormat, unlike the other
			// volume cells.
			textTableView1.Rows[row+6].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+6].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

			//日增
			textTableView1.Rows[row+6].Cells[3].Text = PriceSources.VolumeFormat(this.m_Goods.InterestIncremental, this.m_Goods);
			textTableView1.Rows[row+6].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+6].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
		}
//行情价格卡填充股票换手
		private void FillStockChoi(int row)
		{
			//换手
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.TurnoverRate, this.m_Goods, true);
			// Writes turnover rate into row row. The label and value in cells 2 and 3 depend on
			// ExchangeCode.
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//股本
			if (m_Goods.ExchangeCode == "81")//场内基金取每手
			{
				// For exchange code "81", the label becomes 每手 and the value is LotSize. The else
				// branch rewrites 股本 and total shares on every fill.
				textTableView1.Rows[row].Cells[2].Text = "每手";
				textTableView1.Rows[row].Cells[3].Text = String.Empty + m_Goods.LotSize;
				textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
				textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			}
			else
			{
				textTableView1.Rows[row].Cells[2].Text = "股本";
				// TotalShares and NegotiableShares are cast to decimal before AmountFormat.
				textTableView1.Rows[row].Cells[3].Text = PriceSources.AmountFormat((decimal)this.m_Goods.TotalShares, this.m_Goods);
				textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
				textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			}
			//净资
			textTableView1.Rows[row+1].Cells[1].Text = PriceSources.AmountFormat(this.m_Goods.Naps, this.m_Goods);
			textTableView1.Rows[row+1].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//流通
			textTableView1.Rows[row+1].Cells[3].Text = PriceSources.AmountFormat((decimal)this.m_Goods.NegotiableShares, this.m_Goods);
			textTableView1.Rows[row+1].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//收益
			textTableView1.Rows[row+2].Cells[0].Text = "收益" + Properties.Resources.ResourceManager.GetString("FinancialState_" + m_Goods.FinancialState);
			// The 收益 label gets the same FinancialState resource suffix as in FillFunds.
			textTableView1.Rows[row+2].Cells[1].Text = PriceSources.AmountFormat(this.m_Goods.Eps, this.m_Goods);
			textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			//市盈
			textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceRateFormat(this.m_Goods.PE, this.m_Goods, false);
			textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
		}

		//杠杆和溢价
		private void FillWarrantValue(int row)
		{
			//换手
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.TurnoverRate, this.m_Goods, true);
			// LeverageRate and PremiumRate are divided by 100 and formatted "#0.00": 356 becomes
			// 3.56 and 5 becomes 0.05. Those two cells get no color or alignment here.
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Normal;

			//杠杆
			textTableView1.Rows[row].Cells[3].Text = (this.m_Goods.LeverageRate / 100M).ToString("#0.00");
			
			//溢价
			textTableView1.Rows[row+1].Cells[3].Text = (this.m_Goods.PremiumRate / 100M).ToString("#0.00");

		}
		//行情价格卡填充换手
		private void FillVolumePerday(int row)
		{
			//现价			
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Last,this.m_Goods);
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Last, this.m_Goods.Preclose);

			//今开
			textTableView1.Rows[row].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Open,this.m_Goods);
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Open, this.m_Goods.Preclose);

			//涨跌
			
			textTableView1.Rows[row+1].Cells[1].Text = PriceSources.PricePoorFormat(this.m_Goods.Change, this.m_Goods);
			textTableView1.Rows[row+1].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.Change);

			//最高
			
			textTableView1.Rows[row+1].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.High,this.m_Goods);
			textTableView1.Rows[row+1].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.High, this.m_Goods.Preclose);


			//涨幅
			
			textTableView1.Rows[row+2].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.ChangeRate, this.m_Goods, true);
			textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.ChangeRate);

			//最低
			
			textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Low,this.m_Goods);
			textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Low, this.m_Goods.Preclose);

			//量比
			
			textTableView1.Rows[row+3].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.VolumeRatio, this.m_Goods, false);
			textTableView1.Rows[row+3].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+3].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.VolumeRatio, 1.0m);

			//昨收
			textTableView1.Rows[row+3].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Preclose,this.m_Goods);

			//总量			
			textTableView1.Rows[row+4].Cells[1].Text =  PriceSources.VolumeFormat(this.m_Goods.TotalVolume, this.m_Goods);
			textTableView1.Rows[row+4].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+4].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

			//总额
			textTableView1.Rows[row+4].Cells[3].Text = PriceSources.AmountFormat(this.m_Goods.TotalTurnover, this.m_Goods);
			textTableView1.Rows[row+4].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+4].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;

			//外盘			
			textTableView1.Rows[row+5].Cells[1].Text =  PriceSources.VolumeFormat(this.m_Goods.OutsideVolume, this.m_Goods);
			textTableView1.Rows[row+5].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+5].Cells[1].Appearance.ForeColor = PriceSources.DefaultColor.Up;

			//内盘
			textTableView1.Rows[row+5].Cells[3].Text = PriceSources.VolumeFormat(this.m_Goods.InsideVolume, this.m_Goods);
			textTableView1.Rows[row+5].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+5].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Down;
		}

/// <summary>
/// Mirrors New5CommissionList at the same offsets, so each price and volume lands beside its label.
/// </summary>
private void Fill5CommissionList(int row)
{
	//委买
	this.FillCommissionList(row, true, 5);
	this.FillCommissionList(row+1,true, 4);
	this.Fill3CommissionList(row + 2);
	//委卖
	this.FillCommissionList(row+8, false, 4);
	this.FillCommissionList(row+9, false, 5);
}

/// <summary>
/// Mirrors New3CommissionList: asks 3 and 2, the ask 1/bid 1 pair, then bids 2 and 3.
/// </summary>
private void Fill3CommissionList(int row)
{
	//委买
	this.FillCommissionList(row, true, 3);
	this.FillCommissionList(row+1,true, 2);
	//实时
	this.FillCommissionList(row+2);
	//委卖
	this.FillCommissionList(row+4, false, 2);
	this.FillCommissionList(row+5, false, 3);
}

		/// <summary>
		/// Ask 1 goes at row and bid 1 at row+1, matching NewCommissionList(int).
		/// </summary>
		private void FillCommissionList(int row)
		{
			this.FillCommissionList(row, true, 1);
			this.FillCommissionList(row+1, false, 1);
		}

		/// <summary>
		/// Writes the price into cell 1 and the volume into cell 3 from index level-1 of AskList
		/// when ask is true, otherwise of BidList. Level therefore runs from 1 to 5 in the deep
		/// book, and the list must hold at least level entries.
		/// </summary>
		private void FillCommissionList(int row, bool ask, int level)
		{
			// If either list is null, the row keeps whatever text it had.
			if(m_Goods.BidList == null || m_Goods.AskList == null)
				return;

			// The bid entry is read first and replaced when ask is true, so BidList[level-1] must
			// exist even for an ask row.
			decimal price = m_Goods.BidList[level-1].Price;
			if(ask)
				price = m_Goods.AskList[level-1].Price;
			// Price color compares against Preclose, while volume always uses the Sustained color.
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceFormat(price, this.m_Goods);
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(price, this.m_Goods.Preclose);

			decimal volume = m_Goods.BidList[level-1].Volume;
			if(ask)
				volume = m_Goods.AskList[level-1].Volume;
			textTableView1.Rows[row].Cells[3].Text = PriceSources.VolumeFormat(volume, this.m_Goods);
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Sustained;
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
		}

		private void FillCommission(int row)
		{
			// Commission ratio and difference go into cells 1 and 3, each colored by its sign
			// through CalcColorByZero.
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.CommissionedRatio, this.m_Goods, true);
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.CommissionedRatio);

			textTableView1.Rows[row].Cells[3].Text = PriceSources.VolumeFormat(this.m_Goods.CommissionedPoor, this.m_Goods);
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.CommissionedPoor);
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
		}

		/// <summary>
		/// Writes change, high, change rate, low, open and previous close into three rows from row.
		/// Previous close uses the Normal color; the others compare against Preclose or zero.
		/// </summary>
		private void FillBasePerday(int row)
		{
			textTableView1.Rows[row].Cells[1].Text = PriceSources.PricePoorFormat(this.m_Goods.Change, this.m_Goods);
			textTableView1.Rows[row].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.Change);
			textTableView1.Rows[row].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			
			textTableView1.Rows[row].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.High,this.m_Goods);
			textTableView1.Rows[row].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.High, this.m_Goods.Preclose);
			textTableView1.Rows[row].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;

			textTableView1.Rows[row+1].Cells[1].Text = PriceSources.PriceRateFormat(this.m_Goods.ChangeRate, this.m_Goods, true);
			textTableView1.Rows[row+1].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableView1.Rows[row+1].Cells[1].Appearance.ForeColor = PriceSources.CalcColorByZero(this.m_Goods.ChangeRate);
	
			textTableView1.Rows[row+1].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Low,this.m_Goods);
			textTableView1.Rows[row+1].Cells[3].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Low, this.m_Goods.Preclose);
			textTableView1.Rows[row+1].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			
			textTableView1.Rows[row+2].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Open,this.m_Goods);
			textTableView1.Rows[row+2].Cells[1].Appearance.ForeColor = PriceSources.CalcColor(this.m_Goods.Open, this.m_Goods.Preclose);
			textTableView1.Rows[row+2].Cells[1].Appearance.HAlignment = System.Drawing.StringAlignment.Far;

			textTableView1.Rows[row+2].Cells[3].Text = PriceSources.PriceFormat(this.m_Goods.Preclose,this.m_Goods);
			textTableView1.Rows[row+2].Cells[3].Appearance.ForeColor = PriceSources.DefaultColor.Normal;
			textTableView1.Rows[row+2].Cells[3].Appearance.HAlignment = System.Drawing.StringAlignment.Far;
		}

		/// <summary>
		/// Always targets row 1, the base layout's two-cell row. DrawBaseBidAndAsk reads this text
		/// back when painting.
		/// </summary>
		private void FillBaseBuyAndSell()
		{
			textTableView1.Rows[1].Cells[0].Text = PriceSources.PriceFormat(this.m_Goods.Bid, this.m_Goods);
			textTableView1.Rows[1].Cells[1].Text = PriceSources.PriceFormat(this.m_Goods.Ask, this.m_Goods);
		}
		
		private void FillHead()
		{
			// Name and MarketCode fill the caption row that DrawHead paints.
			textTableView1.Rows[0].Cells[0].Text = m_Goods.Name;
			textTableView1.Rows[0].Cells[1].Text = m_Goods.MarketCode;
		}

#endregion

		/// <summary>
		/// Rebuilds and refills even when Goods was not reassigned, which the Goods setter skips
		/// for an equal value.
		/// </summary>
		internal void RefreshGoods()
		{
			this.OnGoodsChanged();
		}

#region 清理所有正在使用的资源

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only on the disposing path. The brush, pen and string format
			// are disposed on both paths, before the base call.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			m_ForeBrush.Dispose();
			m_Pen.Dispose();
			m_StringFormat.Dispose();
			base.Dispose( disposing );
		}

#endregion

#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			Zalrilia.Apis.CommonControl.TextTableViewColumn textTableViewColumn1 = new Zalrilia.Apis.CommonControl.TextTableViewColumn();
			Zalrilia.Apis.CommonControl.TextTableViewColumn textTableViewColumn2 = new Zalrilia.Apis.CommonControl.TextTableViewColumn();
			Zalrilia.Apis.CommonControl.TextTableViewColumn textTableViewColumn3 = new Zalrilia.Apis.CommonControl.TextTableViewColumn();
			Zalrilia.Apis.CommonControl.TextTableViewColumn textTableViewColumn4 = new Zalrilia.Apis.CommonControl.TextTableViewColumn();
			Zalrilia.Apis.CommonControl.TextTableViewRow textTableViewRow1 = new Zalrilia.Apis.CommonControl.TextTableViewRow();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell1 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell2 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewRow textTableViewRow2 = new Zalrilia.Apis.CommonControl.TextTableViewRow();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell3 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell4 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewRow textTableViewRow3 = new Zalrilia.Apis.CommonControl.TextTableViewRow();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell5 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell6 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell7 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell8 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewRow textTableViewRow4 = new Zalrilia.Apis.CommonControl.TextTableViewRow();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell9 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell10 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell11 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell12 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewRow textTableViewRow5 = new Zalrilia.Apis.CommonControl.TextTableViewRow();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell13 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell14 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell15 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			Zalrilia.Apis.CommonControl.TextTableViewCell textTableViewCell16 = new Zalrilia.Apis.CommonControl.TextTableViewCell();
			this.textTableView1 = new Zalrilia.Apis.CommonControl.TextTableView();
			this.SuspendLayout();
			// 
			// textTableView1
			// 
			this.textTableView1.BackColor = System.Drawing.Color.Black;
			this.textTableView1.Border.Color = System.Drawing.Color.Red;
			this.textTableView1.Caption.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
			this.textTableView1.Caption.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			this.textTableView1.Caption.Text = "";
			textTableViewColumn1.Appearance.Font = new System.Drawing.Font("Arial", 13.5F);
			textTableViewColumn1.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
			textTableViewColumn1.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn1.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn1.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn1.Width = 45;
			textTableViewColumn2.Appearance.Font = new System.Drawing.Font("Tahoma", 13.5F);
			textTableViewColumn2.Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableViewColumn2.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn2.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn2.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn3.Appearance.Font = new System.Drawing.Font("宋体", 10.125F);
			textTableViewColumn3.Appearance.ForeColor = System.Drawing.Color.WhiteSmoke;
			textTableViewColumn3.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn3.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn3.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn3.Width = 45;
			textTableViewColumn4.Appearance.Font = new System.Drawing.Font("Tahoma", 13.5F);
			textTableViewColumn4.Appearance.HAlignment = System.Drawing.StringAlignment.Far;
			textTableViewColumn4.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn4.Header.Appearance.HAlignment = System.Drawing.StringAlignment.Center;
			textTableViewColumn4.Header.Appearance.VAlignment = System.Drawing.StringAlignment.Center;
			this.textTableView1.Columns.Add(textTableViewColumn1);
			this.textTableView1.Columns.Add(textTableViewColumn2);
			this.textTableView1.Columns.Add(textTableViewColumn3);
			this.textTableView1.Columns.Add(textTableViewColumn4);
			this.textTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textTableView1.ForeColor = System.Drawing.Color.WhiteSmoke;
			this.textTableView1.Location = new System.Drawing.Point(0, 0);
			this.textTableView1.Margin = new System.Windows.Forms.Padding(0);
			this.textTableView1.Name = "textTableView1";
			textTableViewCell1.Border.Color = System.Drawing.Color.Red;
			textTableViewCell1.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
			textTableViewCell1.Text = "商品名称";
			textTableViewCell2.Border.Color = System.Drawing.Color.Red;
			textTableViewCell2.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
			textTableViewCell2.Text = "000000";
			textTableViewRow1.Cells.Add(textTableViewCell1);
			textTableViewRow1.Cells.Add(textTableViewCell2);
			textTableViewRow1.Height = 22;
			textTableViewCell3.Border.Color = System.Drawing.Color.Red;
			textTableViewCell3.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
			textTableViewCell3.Text = "000.000";
			textTableViewCell4.Border.Color = System.Drawing.Color.Red;
			textTableViewCell4.Border.Sides = Zalrilia.Apis.CommonControl.BorderSides.Bottom;
			textTableViewCell4.Text = "000.000";
			textTableViewRow2.Cells.Add(textTableViewCell3);
			textTableViewRow2.Cells.Add(textTableViewCell4);
			textTableViewRow2.Height = 45;
			textTableViewRow3.Cells.Add(textTableViewCell5);
			textTableViewRow3.Cells.Add(textTableViewCell6);
			textTableViewRow3.Cells.Add(textTableViewCell7);
			textTableViewRow3.Cells.Add(textTableViewCell8);
			textTableViewRow3.Height = 22;
			textTableViewRow4.Cells.Add(textTableViewCell9);
			textTableViewRow4.Cells.Add(textTableViewCell10);
			textTableViewRow4.Cells.Add(textTableViewCell11);
			textTableViewRow4.Cells.Add(textTableViewCell12);
			textTableViewRow4.Height = 22;
			textTableViewRow5.Cells.Add(textTableViewCell13);
			textTableViewRow5.Cells.Add(textTableViewCell14);
			textTableViewRow5.Cells.Add(textTableViewCell15);
			textTableViewRow5.Cells.Add(textTableViewCell16);
			textTableViewRow5.Height = 22;
			this.textTableView1.Rows.Add(textTableViewRow1);
			this.textTableView1.Rows.Add(textTableViewRow2);
			this.textTableView1.Rows.Add(textTableViewRow3);
			this.textTableView1.Rows.Add(textTableViewRow4);
			this.textTableView1.Rows.Add(textTableViewRow5);
			this.textTableView1.ShowCaption = false;
			this.textTableView1.Size = new System.Drawing.Size(250, 121);
			this.textTableView1.TabIndex = 0;
			this.textTableView1.CustomDrawRow += new System.EventHandler<Zalrilia.Apis.CommonControl.TextTableViewCustomDrawRowEventArgs>(this.textTableView1_CustomDrawRow);
			// 
			// PriceCard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textTableView1);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "PriceCard";
			this.Size = new System.Drawing.Size(250, 121);
			this.ResumeLayout(false);

		}

#endregion

		/// <summary>
		/// Paints row 0 and, for bid/ask layouts, row 1 itself. It does nothing in design mode,
		/// during a rebuild or before any goods is set, so the drawing helpers can use m_Goods and
		/// the built rows.
		/// </summary>
		private void textTableView1_CustomDrawRow(object sender, TextTableViewCustomDrawRowEventArgs e)
		{
			if(this.DesignMode || ! initialized || m_Goods == null)
				return;

			// The caption row is custom-painted for every category.
			if(e.RowIndex == 0)
			{
				this.DrawHead(e);
			}

			// Row 1 is painted here only where it is the two-cell bid/ask row: Market, Board,
			// SpecialGroup, and futures whose exchange code is not "91".
			if(e.RowIndex == 1)
			{
				switch(m_QuoteCategory)
				{
					case QuoteCategory.Market:
					case QuoteCategory.Board:
					case QuoteCategory.SpecialGroup:
						this.DrawBaseBidAndAsk(e);
						break;
					case QuoteCategory.Futures:
						if(m_Goods.ExchangeCode != "91")
							this.DrawBaseBidAndAsk(e);
						break;
				}
			}
		}

		/// <summary>
		/// Clears the row, draws its bottom border, and centres a "/" over the full width. It then
		/// draws the bid text centred in the left half and the ask text centred in the right half.
		/// </summary>
		private void DrawBaseBidAndAsk(TextTableViewCustomDrawRowEventArgs e)
		{
			RectangleF bound = e.ClipBound;

			//Erase Back
			m_ForeBrush.Color = textTableView1.BackColor;
			// The background is filled with the table's back color so the previous frame's text
			// does not show through.
			e.Graphics.FillRectangle(m_ForeBrush, bound);
			//绘制下横线
			PointF lineL = new PointF(bound.X, bound.Y+bound.Height-1);
			PointF lineR = new PointF(bound.X+bound.Width, bound.Y+bound.Height-1);
			m_Pen.Color = textTableView1.Border.Color;
			e.Graphics.DrawLine(m_Pen, lineL, lineR);
			// Shrinking the height by one keeps the text off the border line just drawn on the
			// bottom pixel.
			bound.Height -= 1;
		
			m_StringFormat.Alignment = StringAlignment.Center;
			m_StringFormat.LineAlignment = StringAlignment.Center;

			m_ForeBrush.Color = PriceSources.DefaultColor.Normal;
			// The slash is drawn before the bound is halved, so it sits at the centre between bid
			// and ask.
			e.Graphics.DrawString("/", PriceSources.MaxNumberFont, m_ForeBrush, bound, m_StringFormat);

			//买价
			
			float halfWidth = bound.Width / 2.0f;
			// For a 250-wide row, halfWidth is 125: bid is drawn in X..X+125, then the bound is
			// shifted right by 125 for ask in X+125..X+250.
			bound.Width -= halfWidth;

			// Text color comes from comparing the numeric Bid and Ask with Preclose, while the
			// text itself comes from the cells written by FillBaseBuyAndSell.
			m_ForeBrush.Color = PriceSources.CalcColor(m_Goods.Bid, m_Goods.Preclose);
			e.Graphics.DrawString(e.Row.Cells[0].Text, PriceSources.MaxNumberFont, m_ForeBrush, bound, m_StringFormat);

			//卖价
			bound.Offset(halfWidth, 0);

			m_ForeBrush.Color = PriceSources.CalcColor(m_Goods.Ask, m_Goods.Preclose);
			e.Graphics.DrawString(e.Row.Cells[1].Text, PriceSources.MaxNumberFont, m_ForeBrush, bound, m_StringFormat);

			// Marks the row as drawn through e.Handled.
			e.Handled = true;
		}

		/// <summary>
		/// Clears the caption row and draws its bottom border. It then draws the name left-aligned
		/// and the market code right-aligned, sizing the name area so it stops where the code
		/// begins.
		/// </summary>
		private void DrawHead(TextTableViewCustomDrawRowEventArgs e)
		{
			RectangleF bound = e.ClipBound;

			//Erase Back
			m_ForeBrush.Color = textTableView1.BackColor;
			e.Graphics.FillRectangle(m_ForeBrush, bound);
			//绘制下横线
			PointF lineL = new PointF(bound.X, bound.Y+bound.Height-1);
			PointF lineR = new PointF(bound.X+bound.Width, bound.Y+bound.Height-1);
			m_Pen.Color = textTableView1.Border.Color;
			e.Graphics.DrawLine(m_Pen, lineL, lineR);
			bound.Height -= 1;
		
			// The code is measured in the same font it is drawn with, so its reserved width
			// matches what is painted.
			SizeF size = e.Graphics.MeasureString(e.Row.Cells[1].Text, PriceSources.MagnifyNumberFont, bound.Location, m_StringFormat);
			float codeWidth = size.Width;
			// With a bound width of 250 and a code width of 60, the name gets X..X+190. After
			// Offset(60) the code bound is X+60..X+250 with Far alignment, so the code ends at the
			// right edge.
			bound.Width -= codeWidth;

			//名称
			m_ForeBrush.Color = PriceSources.DefaultColor.HotTrack;
			// Alignment is set on the shared format before each string, because DrawBaseBidAndAsk
			// leaves it centred.
			m_StringFormat.Alignment = StringAlignment.Near;
			m_StringFormat.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(e.Row.Cells[0].Text, PriceSources.PriceHeadFont, m_ForeBrush, bound, m_StringFormat);

			bound.Offset(codeWidth, 0);
			//商品代码
			m_ForeBrush.Color = PriceSources.DefaultColor.Sustained;
			// Far alignment pushes the code against the right edge of the shifted bound.
			m_StringFormat.Alignment = StringAlignment.Far;
			m_StringFormat.LineAlignment = StringAlignment.Center;
			e.Graphics.DrawString(e.Row.Cells[1].Text,
				PriceSources.MagnifyNumberFont, m_ForeBrush, bound, m_StringFormat);

			e.Handled = true;
		}
	}
}
