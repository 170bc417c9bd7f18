/*
 * Shows the trade-by-trade price list of one contract as a custom-drawn FlowListView. Setting
 * Goods rebuilds the column set from the contract's category and whether it has volume, then
 * clears the rows. DataSource hands the detail list to the base list on the UI thread. Tick
 * callbacks act only on the current contract: UpdateLastTik repaints and UpdateTik selects the
 * newest row. Each cell is painted in PriceChangeView_CustomDrawRow, which reads the
 * GoodsChangeDetail property named by the column's FieldName by reflection, then formats and
 * colours it per column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl.Properties;
using Zalrilia.Apis.Data;
using Zalrilia.Diagnostics;
using CheckBox = System.Windows.Forms.CheckBox;

namespace Zalrilia.Apis.CommonControl.Quote
{
    /// <summary>
    /// 价格走势列表
    /// </summary>
    public class PriceChangeView : FlowListView, IQuoteGoodsUpdateTik
    {
        #region Fields

        /// <summary>
        /// 合约
        /// </summary>
        private QuoteGoods m_Goods;

        /// <summary>
        /// 数据源
        /// </summary>
        private List<GoodsChangeDetail> m_DataSource;

        /// <summary>
        /// 时间
        /// </summary>
        private FlowListViewColumn m_Time;

        /// <summary>
        /// 成交价
        /// </summary>
        private FlowListViewColumn m_Price;

        /// <summary>
        /// 成交量
        /// </summary>
        private FlowListViewColumn m_Volume;

        /// <summary>
        /// 增量
        /// </summary>
        private FlowListViewColumn m_Incremental;

        /// <summary>
        /// 方向
        /// </summary>
        private FlowListViewColumn m_DirectionTag;

        /// <summary>
        /// 标志位
        /// </summary>
        private FlowListViewColumn m_Tag;

        /// <summary>
        /// 合约类型
        /// </summary>
        private QuoteCategory m_QuoteCategory;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion Fields

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        [System.ComponentModel.DefaultValue(null)]
        public new List<GoodsChangeDetail> DataSource
        {
            get
            {
                return m_DataSource;
            }
            set
            {
                // The field is stored on the calling thread; only the hand-off to the base list is
                // marshalled to the UI thread with a blocking Invoke.
                m_DataSource = value;
                if (IsHandleCreated && InvokeRequired)
                { Invoke(new MethodInvoker((OnDataSourceChanged))); return; }
                OnDataSourceChanged();
            }
        }

        /// <summary>
        /// 的值发生变化时触发
        /// </summary>
        private void OnDataSourceChanged()
        {
            // The new-declared DataSource hides the base property, so this line is what actually
            // feeds the rows, and it keeps the base list and the list read by the draw handler the
            // same.
            base.DataSource = m_DataSource;
        }

        /// <summary>
        /// 合约发生变化事件
        /// </summary>
        private void OnGoodsChanged()
        {
            // Rows of the previous contract are dropped so they are not painted with the new
            // contract's Preclose and price format.
            this.QuoteClear();
            this.FillGoods();
        }

        /// <summary>
        /// 装填合约信息X
        /// </summary>
        private void FillGoods()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PriceChangeView"/> class.
        /// </summary>
        public PriceChangeView()
        {
            // InitializeComponent sets a fixed default font and wires the draw handler; outside
            // the designer that font is then replaced by the shared row-head font.
            InitializeComponent();
            if (!DesignMode)
            {
                InitColumns();
                this.Font = PriceSources.RowHeadFont;
            }
        }

        /// <summary>
        /// Initializes the columns.
        /// </summary>
        private void InitColumns()
        {
            // Each FieldName must match a GoodsChangeDetail property name, because the draw
            // handler looks values up by that name. Widths are scaled by ScaleUI.X and truncated
            // by the int cast, e.g. 70 at a scale of 1.25 gives 87.5, stored as 87.
            m_Time = new FlowListViewColumn();
            m_Time.FieldName = "Time";
            m_Time.Text = "时间";
            m_Time.Width = (int)(60 * ApplicationParamater.ScaleUI.X);
            m_Price = new FlowListViewColumn();
            m_Price.FieldName = "Price";
            m_Price.Text = "价格";
            m_Price.TextAlign = StringAlignment.Far;
            m_Price.Width = (int)(70 * ApplicationParamater.ScaleUI.X);
            m_Volume = new FlowListViewColumn();
            m_Volume.FieldName = "Volume";
            m_Volume.Text = "成交量";
            m_Volume.Width = (int)(70 * ApplicationParamater.ScaleUI.X);
            m_Volume.TextAlign = StringAlignment.Far;
            m_Incremental = new FlowListViewColumn();
            m_Incremental.Text = "增仓";
            m_Incremental.FieldName = "Incremental";
            m_Incremental.TextAlign = StringAlignment.Far;
            m_Incremental.Width = (int)(45 * ApplicationParamater.ScaleUI.X);
            m_DirectionTag = new FlowListViewColumn();
            m_DirectionTag.FieldName = "DirectionTag";
            m_DirectionTag.TextAlign = StringAlignment.Center;
            m_DirectionTag.Width = (int)(15 * ApplicationParamater.ScaleUI.X);
            m_Tag = new FlowListViewColumn();
            m_Tag.FieldName = "Tag";
            // Left unscaled here; OnQuoteCategoryChanged sets a scaled 15 or 35 before this column
            // is added.
            m_Tag.Width = 15;
            m_Tag.TextAlign = StringAlignment.Center;
            if (!DesignMode)
            {
                // Volume and Incremental get a fixed colour here, while Price, DirectionTag and
                // Tag colours are chosen per cell in the draw handler.
                m_Time.Font = PriceSources.RowValueFont;
                m_Price.Font = PriceSources.RowValueFont;
                m_Volume.Font = PriceSources.RowValueFont;
                m_Volume.ForeColor = PriceSources.DefaultColor.Sustained;
                m_Incremental.Font = PriceSources.RowValueFont;
                m_Incremental.ForeColor = PriceSources.DefaultColor.Sustained;
                m_DirectionTag.Font = PriceSources.RowValueFont;
                m_Tag.Font = PriceSources.RowValueFont;
            }
        }

        #region IQuoteGoodsUpdate 成员

        /// <summary>
        /// 更新最新点价图
        /// </summary>
        /// <param name="lastTik">The last tik.</param>
        public void UpdateLastTik(LastTikQuote lastTik)
        {
            // A matching tick only repaints, because the rows come from DataSource and not from
            // the tick itself.
            if (lastTik.Goods.Equals(m_Goods))
            {
                if (IsHandleCreated && InvokeRequired)
                {
                    Invoke(new MethodInvoker(Refresh));
                    return;
                }
                Refresh();
            }
        }

        #endregion IQuoteGoodsUpdate 成员

        #region IUpdateTik 成员

        /// <summary>
        /// 加载一个tik数据
        /// </summary>
        /// <param name="tik">The tik.</param>
        public void UpdateTik(UpdateTikQuoteEventArgs tik)
        {
            // A tick from another thread is marshalled to the UI thread once the handle exists, so
            // the selection never changes while the list paints.
            if (IsHandleCreated && InvokeRequired)
            {
                Invoke(new Action<UpdateTikQuoteEventArgs>(UpdateTik), tik);
                return;
            }
            // Only a tick for the current contract that carries change detail moves the selection
            // to the last row, e.g. index 119 of 120 rows.
            if (tik.Goods.Equals(m_Goods) && tik.ChangeDetail != null && DataSource != null)
            {
                SelectedIndex = DataSource.Count - 1;
            }
        }

        /// <summary>
        /// 数据回放开始时触发
        /// </summary>
        /// <remarks>清空加载的数据</remarks>
        public void QuoteClear()
        {
            // Goes through the property so the base list is emptied too, on the UI thread when
            // called from another thread.
            DataSource = null;
        }

        #endregion IUpdateTik 成员

        [System.ComponentModel.DefaultValue(null)]
        public QuoteGoods Goods
        {
            get
            {
                return m_Goods;
            }
            set
            {
                // Null or the current contract is ignored, so setting the same contract again
                // keeps the loaded rows and columns.
                if (value != null && !value.Equals(m_Goods))
                {
                    m_Goods = value;
                    m_QuoteCategory = value.Category;
                    // m_Goods must already be set here, because the column rebuild reads
                    // HasVolume; the columns are rebuilt before the rows are cleared.
                    OnQuoteCategoryChanged();
                    OnGoodsChanged();
                }
            }
        }

        /// <summary>
        /// 当合约类型改变时发生
        /// </summary>
        private void OnQuoteCategoryChanged()
        {
            // The reused column objects are re-added in order: Time is always first, and Price
            // always follows the optional Tag.
            Columns.Clear();
            this.Columns.Add(m_Time);
            switch (m_QuoteCategory)
            {
                case QuoteCategory.StockOptions:
                case QuoteCategory.IndexFutures:
                case QuoteCategory.ETFOptions:
                case QuoteCategory.LOFFunds:
                case QuoteCategory.ETFFunds:
                    // m_Tag keeps its last width between contracts, so it is reset here after the
                    // option branch below may have set it to 35.
                    m_Tag.Width = (int)(15 * ApplicationParamater.ScaleUI.X);
                    Columns.Add(m_Tag);
                    break;
                case QuoteCategory.StockFutures:
                    break;
            }
            Columns.Add(m_Price);
            // Without volume the list ends at Price, e.g. Time, Tag, Price for ETF funds;
            // size-change handling is rerun for the shorter column set.
            if (!m_Goods.HasVolume) { OnSizeChanged(EventArgs.Empty); return; }
            switch (m_QuoteCategory)
            {
                case QuoteCategory.Stock:
                case QuoteCategory.StockOptions:
                case QuoteCategory.Futures:
                case QuoteCategory.CommodityFutures:
                case QuoteCategory.GoldCategory:
                case QuoteCategory.OtherCategory:
                case QuoteCategory.WarrantCategory:
                case QuoteCategory.Cbbc:
                case QuoteCategory.IndexFutures:
                case QuoteCategory.StockFutures:
                case QuoteCategory.ETFFunds:
                case QuoteCategory.ETFOptions:
                case QuoteCategory.LOFFunds:
                    // For a stock this gives Time, Price, Volume, DirectionTag; for stock options
                    // Tag also sits between Time and Price.
                    m_Volume.Width = (int)(70 * ApplicationParamater.ScaleUI.X);
                    Columns.Add(m_Volume);
                    Columns.Add(m_DirectionTag);
                    break;

                // These categories get Time, Price, Volume, Incremental, Tag; none of them add Tag
                // in the first switch, so it appears once.
                case QuoteCategory.DefinitionFutures:
                case QuoteCategory.OptionCategory:
                case QuoteCategory.WarrantOptions:
                    m_Volume.Width = (int)(45 * ApplicationParamater.ScaleUI.X);
                    this.Columns.Add(m_Volume);
                    m_Incremental.Width = (int)(35 * ApplicationParamater.ScaleUI.X);
                    this.Columns.Add(m_Incremental);
                    m_Tag.Width = (int)(35 * ApplicationParamater.ScaleUI.X);
                    this.Columns.Add(m_Tag);
                    break;
            }
            OnSizeChanged(EventArgs.Empty);
        }

        private void PriceChangeView_CustomDrawRow(object sender, CustomDrawRowEventArgs e)
        {
            if (DesignMode)
                return;
            // Source indexes past the end of the current list are left undrawn.
            if (e.SourceIndex >= m_DataSource.Count) return;
            GoodsChangeDetail item = m_DataSource[e.SourceIndex];
            // The runtime type of the fetched value must match the casts below: DateTime for Time,
            // decimal for Price, int for Volume and Incremental.
            System.Reflection.PropertyInfo pInfo = item.GetType().GetProperty(e.Column.FieldName);
            object value = pInfo.GetValue(item, null);
            // Default text for every column: null becomes an empty string and NUL characters are
            // removed, so a NUL flag draws as nothing.
            string text = (string.Empty + value).Replace("\0", string.Empty);
            if (e.Column == m_Time)
            {
                text = ((DateTime)value).ToString("HH:mm:ss");
            }
            if (e.Column == m_Price)
            {
                decimal price = (decimal)value;
                // The colour comes from comparing the trade price with the contract's previous
                // close.
                e.ForeColor = PriceSources.CalcColor(price, m_Goods.Preclose);
                text = PriceSources.PriceFormat(price, m_Goods);
            }
            if (e.Column == m_Volume)
            {
                int volume = (int)value;
                text = PriceSources.VolumeFormat(volume, m_Goods);
            }
            if (e.Column == m_Incremental)
            {
                text = ((int)value).ToString("f0");
            }
            if (e.Column == m_DirectionTag)
            {
                // An empty flag keeps the row's default colour; B and S get the up and down
                // colours, and any other value gets the normal colour.
                if (!string.IsNullOrEmpty(text))
                {
                    if (text == "B")
                    {
                        e.ForeColor = PriceSources.DefaultColor.Up;
                    }
                    else if (text == "S")
                    {
                        e.ForeColor = PriceSources.DefaultColor.Down;
                    }
                    else
                    {
                        e.ForeColor = PriceSources.DefaultColor.Normal;
                    }
                }
            }
            if (e.Column == m_Tag)
            {
                // The Tag text is replaced only for the three option-style categories; for the
                // others the default text from the property is drawn.
                switch (m_Goods.Category)
                {
                    case QuoteCategory.DefinitionFutures:
                    case QuoteCategory.OptionCategory:
                    case QuoteCategory.WarrantOptions:
                        if (item.Tag != null)
                        {
                            // Only a non-NUL char is translated: it is cast to FuturesNature, the
                            // enum name forms the resource key, and the colour follows the row's
                            // B/S flag.
                            if (!'\0'.Equals(item.Tag) && !string.Empty.Equals(item.Tag) && item.Tag is char)
                            {
                                text = Resources.ResourceManager.GetString("FuturesNature_" + (FuturesNature)(char)item.Tag);
                                if ("S".Equals((string.Empty + item.DirectionTag)))
                                {
                                    e.ForeColor = PriceSources.DefaultColor.Down;
                                }
                                else if ("B".Equals(string.Empty + item.DirectionTag))
                                {
                                    e.ForeColor = PriceSources.DefaultColor.Up;
                                }
                                else e.ForeColor = PriceSources.DefaultColor.Normal;
                            }
                        }
                        break;
                }
            }
            // An ExternalException from drawing is swallowed, so one cell that cannot be drawn
            // does not stop painting of the remaining cells.
            try
            {
                e.DrawText(text);
            }
            catch (System.Runtime.InteropServices.ExternalException)
            {

            }
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose and when it exists;
            // the base control then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region NonPublic Methods

        /// <summary>
        /// Wiring CustomDrawRow routes all cell painting through PriceChangeView_CustomDrawRow; the
        /// font set here applies only until the constructor replaces it outside the designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("宋体", 9.75F, System.Drawing.FontStyle.Regular);
            this.CustomDrawRow += new System.EventHandler<CustomDrawRowEventArgs>(this.PriceChangeView_CustomDrawRow);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
