/*
 * Shows the detail pages for one goods under a price card. Setting Goods passes it to the trade
 * detail and financial views and refills the related list. Table data arrives through
 * SetGoodsChange and SetPriceVolume, which keep only data for the current goods, while
 * UpdateLastTik and UpdateTik feed live ticks unless History is true. The related page is in the
 * tabs only while the quote view option doesn't place related goods in the home page header; this
 * is checked at construction and on each UserOperationChange. Double clicks become TradeDetailOpen
 * or RelevanceDetailOpen.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 价格卡下方的明细页：成交明细（PriceChangeView）、分价表、财务数据（PriceGoodsValue）、相关品种。
   /// 双击成交明细或分价表引发 TradeDetailOpen，双击相关品种引发 RelevanceDetailOpen。
   /// </summary>
   public class PriceDetailTabControl : TabControl, IQuoteGoodsUpdateTik
   {
      /// <summary>
      /// The current goods, null until a non-null goods is set; FillRelevance and OnTradeDetailOpen
      /// do nothing without it.
      /// </summary>
      private QuoteGoods m_Goods;
      private bool m_History;

      private PriceChangeView m_ChangeView;
      /// <summary>
      /// The price/volume table; its three columns are kept in fields so CustomDrawRow can tell a
      /// cell's column by reference.
      /// </summary>
      private FlowListView m_PriceVolumeView;
      private FlowListViewColumn m_VolumePrice;
      private FlowListViewColumn m_VolumeVolume;
      private FlowListViewColumn m_VolumeRate;
      private PriceGoodsValue m_GoodsValue;
      private ListBox m_RelevanceList;
      /// <summary>
      /// Kept while removed from TabPages, so UserOperationChange can put the same page and list
      /// back.
      /// </summary>
      private TabPage m_RelevancePage;

      public PriceDetailTabControl()
      {
         m_ChangeView = new PriceChangeView();
         m_ChangeView.Dock = DockStyle.Fill;
         m_ChangeView.DoubleClick += new EventHandler( changeView_DoubleClick );

         m_VolumePrice = new FlowListViewColumn();
         m_VolumePrice.FieldName = "Price";
         m_VolumePrice.Text = "价格";
         m_VolumePrice.TextAlign = StringAlignment.Far;
         m_VolumeVolume = new FlowListViewColumn();
         m_VolumeVolume.FieldName = "Volume";
         m_VolumeVolume.Text = "成交量";
         m_VolumeVolume.TextAlign = StringAlignment.Far;
         m_VolumeRate = new FlowListViewColumn();
         m_VolumeRate.FieldName = "Rate";
         m_VolumeRate.Text = "比例";
         m_VolumeRate.TextAlign = StringAlignment.Far;
         m_PriceVolumeView = new FlowListView();
         m_PriceVolumeView.Dock = DockStyle.Fill;
         m_PriceVolumeView.ShowLastPage = false;
         m_PriceVolumeView.Columns.Add( m_VolumePrice );
         m_PriceVolumeView.Columns.Add( m_VolumeVolume );
         m_PriceVolumeView.Columns.Add( m_VolumeRate );
         m_PriceVolumeView.CustomDrawRow += new EventHandler<CustomDrawRowEventArgs>( priceVolumeView_CustomDrawRow );
         m_PriceVolumeView.DoubleClick += new EventHandler( priceVolumeView_DoubleClick );

         m_GoodsValue = new PriceGoodsValue();
         m_GoodsValue.Dock = DockStyle.Fill;

         m_RelevanceList = new ListBox();
         m_RelevanceList.Dock = DockStyle.Fill;
         m_RelevanceList.BorderStyle = BorderStyle.None;
         m_RelevanceList.BackColor = Color.Black;
         m_RelevanceList.ForeColor = Color.WhiteSmoke;
         m_RelevanceList.DoubleClick += new EventHandler( relevanceList_DoubleClick );

         // The call order gives the tab order; the related page comes last, so adding it back with
         // TabPages.Add keeps it at the end.
         AddPage( "明细", m_ChangeView );
         AddPage( "分价", m_PriceVolumeView );
         AddPage( "财务", m_GoodsValue );
         m_RelevancePage = AddPage( "相关", m_RelevanceList );
         // May remove the related page at once; with no goods yet, FillRelevance has nothing to
         // list.
         UserOperationChange();
      }

      /// <summary>
      /// Returns the page so a caller can keep it, as is done for the related page.
      /// </summary>
      private TabPage AddPage( string text, Control view )
      {
         // The pages take the dark colours of the other price controls.
         TabPage page = new TabPage( text );
         page.BackColor = Color.Black;
         page.ForeColor = Color.WhiteSmoke;
         page.Controls.Add( view );
         TabPages.Add( page );
         return page;
      }

      /// <summary>
      /// 双击成交明细或分价表时发生，请求打开完整的成交明细。
      /// </summary>
      public event EventHandler<TradeDetailEventArgs> TradeDetailOpen;

      /// <summary>
      /// 双击一个相关品种分类时发生。
      /// </summary>
      public event EventHandler<RelevanceExpress> RelevanceDetailOpen;

      public QuoteGoods Goods
      {
         get { return m_Goods; }
         set
         {
            // A null or equal goods is ignored, like the other price controls.
            if ( value == null || value.Equals( m_Goods ) )
               return;
            m_Goods = value;
            // The price/volume table is not cleared here: the last goods' rows stay until
            // SetPriceVolume sends rows for the new goods or QuoteClear empties it.
            m_ChangeView.Goods = value;
            m_GoodsValue.Goods = value;
            // Runs after m_Goods is set, since FillRelevance reads it.
            FillRelevance();
         }
      }

      /// <summary>
      /// 历史状态：为 true 时明细只显示 SetGoodsChange 送来的数据，不再随实时报价更新。
      /// </summary>
      [System.ComponentModel.DefaultValue( false )]
      public bool History
      {
         get { return m_History; }
         set { m_History = value; }
      }

      public void UpdateLastTik( LastTikQuote lastTik )
      {
         // In history mode live ticks are dropped entirely.
         if ( m_History )
            return;
         m_ChangeView.UpdateLastTik( lastTik );
      }

      /// <summary>
      /// 当前商品的新成交明细追加到明细列表的末尾，再由 PriceChangeView 选中最后一行。
      /// </summary>
      public void UpdateTik( UpdateTikQuoteEventArgs tik )
      {
         if ( m_History )
            return;
         // The tick's detail is appended only when it is for the current goods and a detail list
         // has been set; UpdateTik still gets every tick.
         if ( tik.Goods.Equals( m_Goods ) && tik.ChangeDetail != null && m_ChangeView.DataSource != null )
         {
            m_ChangeView.DataSource.Add( tik.ChangeDetail );
         }
         m_ChangeView.UpdateTik( tik );
      }

      public void QuoteClear()
      {
         // Empties both tables but leaves the goods, financial page and related list as they are.
         m_ChangeView.QuoteClear();
         m_PriceVolumeView.DataSource = null;
      }

      /// <summary>
      /// 成交明细数据，只接收当前商品的。
      /// </summary>
      public void SetGoodsChange( GoodsChangeDetailEventArgs e )
      {
         if ( e.Goods.Equals( m_Goods ) )
         {
            // Replaces the whole detail list; unlike the tick methods this ignores History.
            m_ChangeView.DataSource = e.ChangeDetails;
         }
      }

      /// <summary>
      /// 分价表数据，只接收当前商品的。
      /// </summary>
      public void SetPriceVolume( PriceVolumeRateEventArgs e )
      {
         if ( e.Goods.Equals( m_Goods ) )
         {
            // From another thread the call re-enters itself on the UI thread through Invoke and
            // waits for it; before the handle exists the table is set directly.
            if ( IsHandleCreated && InvokeRequired )
            {
               Invoke( new Action<PriceVolumeRateEventArgs>( SetPriceVolume ), e );
               return;
            }
            m_PriceVolumeView.DataSource = e.PriceVolumes;
         }
      }

      /// <summary>
      /// 商品的资料更新后重新填写财务数据。
      /// </summary>
      public void RefreshGoods()
      {
         // Assigning the same goods again makes the financial page load its values anew.
         m_GoodsValue.Goods = m_Goods;
      }

      /// <summary>
      /// 用户改变了相关品种的显示位置：不在首页顶部显示时，相关品种显示在这里。
      /// </summary>
      public void UserOperationChange()
      {
         // The related page shows in every position but Header.
         bool visible = ApplicationOptions.Default.QuoteView.VisiblePosition != HomePageVisiblePosition.Header;
         if ( visible && !TabPages.Contains( m_RelevancePage ) )
         {
            TabPages.Add( m_RelevancePage );
            // A refill is needed because FillRelevance leaves the list empty while the page is out
            // of the tabs, even if Goods changed meanwhile.
            FillRelevance();
         }
         else if ( !visible && TabPages.Contains( m_RelevancePage ) )
         {
            TabPages.Remove( m_RelevancePage );
         }
      }

      private void FillRelevance()
      {
         // Cleared first, so with no goods or a hidden page the list is left empty.
         m_RelevanceList.Items.Clear();
         if ( m_Goods == null || !TabPages.Contains( m_RelevancePage ) )
            return;
         // GetRelevanceExpress refills one shared collection, so its entries are copied.
         foreach ( RelevanceExpress express in QuoteRelevanceExpress.GetRelevanceExpress( m_Goods ) )
         {
            m_RelevanceList.Items.Add( express );
         }
      }

      private void changeView_DoubleClick( object sender, EventArgs e )
      {
         OnTradeDetailOpen( TradeDetailType.GoodsChange );
      }

      private void priceVolumeView_DoubleClick( object sender, EventArgs e )
      {
         OnTradeDetailOpen( TradeDetailType.GoodsPriceVolume );
      }

      private void OnTradeDetailOpen( TradeDetailType type )
      {
         // Without a goods or a handler the double click does nothing.
         if ( m_Goods != null && TradeDetailOpen != null )
         {
            TradeDetailOpen( this, new TradeDetailEventArgs( m_Goods, type ) );
         }
      }

      private void relevanceList_DoubleClick( object sender, EventArgs e )
      {
         // SelectedItem is null when nothing is selected; the as-cast turns that into no event.
         RelevanceExpress express = m_RelevanceList.SelectedItem as RelevanceExpress;
         if ( express != null && RelevanceDetailOpen != null )
         {
            RelevanceDetailOpen( this, express );
         }
      }

      /// <summary>
      /// 分价表的各列按属性名取值：价格按昨收着色，比例为百分数。
      /// </summary>
      private void priceVolumeView_CustomDrawRow( object sender, CustomDrawRowEventArgs e )
      {
         // Each cell is read by reflection from the item's property named by the column's
         // FieldName: the Rate column reads item.Rate, and Convert.ToDecimal accepts any numeric
         // property type.
         object item = m_PriceVolumeView.DataSource[e.SourceIndex];
         PropertyInfo property = item.GetType().GetProperty( e.Column.FieldName );
         decimal value = Convert.ToDecimal( property.GetValue( item, null ) );
         string text;
         if ( e.Column == m_VolumePrice )
         {
            // The price colour comes from comparing it with the goods' previous close.
            e.ForeColor = PriceSources.CalcColor( value, m_Goods.Preclose );
            text = PriceSources.PriceFormat( value, m_Goods );
         }
         else if ( e.Column == m_VolumeVolume )
         {
            e.ForeColor = PriceSources.DefaultColor.Sustained;
            text = PriceSources.VolumeFormat( value, m_Goods );
         }
         else
         {
            // The rate column keeps the row's default colour.
            text = PriceSources.PriceRateFormat( value, m_Goods, false );
         }
         e.DrawText( text );
      }
   }
}
