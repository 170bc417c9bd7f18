using System;
using System.Drawing;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 历史分时窗体: one day's minute ticks of a goods (opened from a K-line node), with the
   /// detail tabs in history mode beside the chart. QuoteChartManager.Open fills it; the caller
   /// shows it.
   /// </summary>
   public class HistoryMinuteTikForm : Form
   {
      private QuoteChart quoteChart1;
      private PriceDetailTabControl priceDetailTabControl1;

      public HistoryMinuteTikForm()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Shows the minute ticks of the goods on the day of exchangetime.
      /// </summary>
      public void InitGoods( QuoteGoods goods, DateTime exchangetime )
      {
         this.Text = goods.Name + " " + exchangetime.ToString( "yyyy-MM-dd" );
         quoteChart1.CycleType = CycleType.MinuteTk;
         quoteChart1.IsKLineMinuteTik = true;
         quoteChart1.KLineMinuteDate = exchangetime.ToString( "yyyyMMddHHmmss" );
         quoteChart1.Goods = goods;
         priceDetailTabControl1.Goods = goods;
      }

      /// <summary>
      /// 成交明细
      /// </summary>
      public void SetGoodsChange( GoodsChangeDetailEventArgs e )
      {
         priceDetailTabControl1.SetGoodsChange( e );
      }

      /// <summary>
      /// 内外盘数据
      /// </summary>
      public void SetPriceVolume( PriceVolumeRateEventArgs e )
      {
         priceDetailTabControl1.SetPriceVolume( e );
      }

      /// <summary>
      /// The Fill chart is added before the Right detail tabs, so the tabs dock first.
      /// </summary>
      private void InitializeComponent()
      {
         this.quoteChart1 = new QuoteChart();
         this.priceDetailTabControl1 = new PriceDetailTabControl();
         this.SuspendLayout();
         // 
         // quoteChart1
         // 
         this.quoteChart1.Dock = DockStyle.Fill;
         this.quoteChart1.Name = "quoteChart1";
         this.quoteChart1.TabIndex = 0;
         // 
         // priceDetailTabControl1
         // 
         this.priceDetailTabControl1.Dock = DockStyle.Right;
         this.priceDetailTabControl1.History = true;
         this.priceDetailTabControl1.Name = "priceDetailTabControl1";
         this.priceDetailTabControl1.Size = new Size( 250, 450 );
         this.priceDetailTabControl1.TabIndex = 1;
         // 
         // HistoryMinuteTikForm
         // 
         this.AutoScaleDimensions = new SizeF( 6F, 12F );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.ClientSize = new Size( 800, 450 );
         this.Controls.Add( this.quoteChart1 );
         this.Controls.Add( this.priceDetailTabControl1 );
         this.Name = "HistoryMinuteTikForm";
         this.StartPosition = FormStartPosition.CenterParent;
         this.Text = "历史分时";
         this.ResumeLayout( false );
      }
   }
}
