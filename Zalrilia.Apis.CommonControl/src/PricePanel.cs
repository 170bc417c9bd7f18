/*
 * User control that stacks a price card above a tabbed detail table and passes each call on to one
 * or both of them. Setting Goods clears both and gives them the new item. Tick updates, clearing
 * and refreshes go to both. Goods-change, price-volume and user-operation calls go only to the
 * detail table. Events from the detail table are raised again with this panel as sender, so
 * subscribers attach to the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.CommonControl.Quote;

namespace Zalrilia.Apis.CommonControl
{
	public class PricePanel : UserControl, IQuoteGoodsUpdateTik
	{
		public PricePanel()
		{
			InitializeComponent();			
		}
		
		private QuoteGoods m_Goods;

		private QuoteCategory m_QuoteCategory;

		public QuoteGoods Goods
		{
            get { return m_Goods; }
            set
            {
                if (value == null) return;
                // Null, or an item equal to the current one, is ignored, so the children are not
                // cleared and given the item again.
                if (value.Equals(m_Goods)) return;
                if (m_QuoteCategory != value.Category)
                    m_QuoteCategory = value.Category;
                m_Goods = value;
                OnGoodsChanged();                
            }
		}

		private void OnGoodsChanged()
		{
            // Both children are cleared before they receive the new item.
            QuoteClear();
            priceCard1.Goods = m_Goods;
            priceDetailTableControl1.Goods = m_Goods;
		}

        #region IQuoteGoodsUpdateTik 成员

        public void UpdateLastTik(LastTikQuote lastTik)
        {
            priceCard1.UpdateLastTik(lastTik);
            priceDetailTableControl1.UpdateLastTik(lastTik);
        }

        public void UpdateTik(UpdateTikQuoteEventArgs tik)
        {
            priceCard1.UpdateTik(tik);
            priceDetailTableControl1.UpdateTik(tik);
        }

        #endregion

        public void QuoteClear()
        {
            priceCard1.QuoteClear();
            priceDetailTableControl1.QuoteClear();
        }

		public void SetGoodsChange(GoodsChangeDetailEventArgs e)
        {
            this.priceDetailTableControl1.SetGoodsChange(e);
		}
		
		/// <summary>
		/// Key into the control's Events list. It is static, so all instances share the key, while
		/// each instance keeps its own handlers.
		/// </summary>
		private static object tradeDetailOpen = new object();

        /// <summary>
        /// 分时图成交明细相应的动作。
        /// </summary>
        public event EventHandler<TradeDetailEventArgs> TradeDetailOpen
        {
            add { Events.AddHandler(tradeDetailOpen, value); }
            remove { Events.RemoveHandler(tradeDetailOpen, value); }
        }
        
		private void priceDetailTableControl1_TradeDetailOpen(object sender, TradeDetailEventArgs e)
        {
            // Raises the event again with this panel as sender. Nothing happens when no handler is
            // attached.
            if (Events[tradeDetailOpen] != null)
                Events[tradeDetailOpen].DynamicInvoke(this, e);
		}
        /// <summary>
        /// 内外盘数据
        /// </summary>
        /// <param name="e"></param>
		public void SetPriceVolume(PriceVolumeRateEventArgs e)
        {
            this.priceDetailTableControl1.SetPriceVolume(e);
		}

        public void RefreshGoods()
        {
            this.priceCard1.RefreshGoods();
            this.priceDetailTableControl1.RefreshGoods();
        }
        /// <summary>
        /// 用户操作内容的改变。
        /// </summary>
        public void UserOperationChange()
        {
            this.priceDetailTableControl1.UserOperationChange();
        }

        /// <summary>
        /// Key for RelevanceDetailOpen, used the same way as tradeDetailOpen.
        /// </summary>
        private static object relevanceDetailOpen = new object();

        public event EventHandler<RelevanceExpress> RelevanceDetailOpen
        {
            add { Events.AddHandler(relevanceDetailOpen, value); }
            remove { Events.RemoveHandler(relevanceDetailOpen, value); }
        }

        private void priceDetailTableControl1_RelevanceDetailOpen(object sender, RelevanceExpress e)
        {
            if (Events[relevanceDetailOpen] != null)
                Events[relevanceDetailOpen].DynamicInvoke(this, e);
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The detail table is added before the card. WinForms docks the last-added control first,
        /// so the top-docked card takes its strip and the fill-docked table takes the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.priceDetailTableControl1 = new PriceDetailTabControl();
            this.priceCard1 = new PriceCard();
            this.SuspendLayout();
            // 
            // priceDetailTableControl1
            // 
            this.priceDetailTableControl1.Dock = DockStyle.Fill;
            this.priceDetailTableControl1.History = false;
            this.priceDetailTableControl1.Location = new Point(0, 121);
            this.priceDetailTableControl1.Name = "priceDetailTableControl1";
            this.priceDetailTableControl1.Size = new Size(250, 289);
            this.priceDetailTableControl1.TabIndex = 1;
            this.priceDetailTableControl1.RelevanceDetailOpen += new EventHandler<RelevanceExpress>(this.priceDetailTableControl1_RelevanceDetailOpen);
            this.priceDetailTableControl1.TradeDetailOpen += new EventHandler<TradeDetailEventArgs>(this.priceDetailTableControl1_TradeDetailOpen);
            // 
            // priceCard1
            // 
            this.priceCard1.Dock = DockStyle.Top;
            this.priceCard1.Location = new Point(0, 0);
            this.priceCard1.Margin = new Padding(0);
            this.priceCard1.Name = "priceCard1";
            this.priceCard1.RowAutoHeight = true;
            this.priceCard1.Size = new Size(250, 121);
            this.priceCard1.TabIndex = 0;
            // 
            // PricePanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.priceDetailTableControl1);
            this.Controls.Add(this.priceCard1);
            this.MaximumSize = new Size(500, 999999);
            this.MinimumSize = new Size(100, 0);
            this.Name = "PricePanel";
            this.Size = new Size(250, 410);
            this.ResumeLayout(false);
        }

        private PriceCard priceCard1;
        private PriceDetailTabControl priceDetailTableControl1;
    }
}
