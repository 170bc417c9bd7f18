using System;
using System.Windows.Forms;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表视图: the window a chart view lives in. Its window handle is the view handle the chart
   /// engine knows the view by. Setting Goods creates the view (first time) or moves it to the
   /// goods and cycle set; the engine draws the view in the window and shows its menu there.
   /// </summary>
   public class QuoteChart : Control
   {
      private QuoteGoods m_Goods;
      private CycleType m_CycleType;
      private bool m_IsSetPreClose;
      private bool m_IsKLineMinuteTik;
      private string m_KLineMinuteDate;
      private bool m_ChartlevelMove;
      private bool m_ViewCreated = false;
      /// <summary>
      /// The handle the view was created with, kept to take it off the created list.
      /// </summary>
      private int m_CreatedHandle;

      public QuoteChart()
      {
         this.ResizeRedraw = true;
      }

      /// <summary>
      /// 合约. Setting it (again) sends the view the goods, the cycle and the settings below.
      /// </summary>
      [System.ComponentModel.DefaultValue( null )]
      public QuoteGoods Goods
      {
         get { return m_Goods; }
         set
         {
            m_Goods = value;
            OnGoodsChanged();
         }
      }

      /// <summary>
      /// 视图句柄: the window handle of this control.
      /// </summary>
      [System.ComponentModel.Browsable( false )]
      public int ViewHanlde
      {
         get { return Handle.ToInt32(); }
      }

      /// <summary>
      /// 图表周期. Takes effect with the next Goods assignment.
      /// </summary>
      public CycleType CycleType
      {
         get { return m_CycleType; }
         set { m_CycleType = value; }
      }

      /// <summary>
      /// 是否给视图设置前收盘价和开盘价
      /// </summary>
      public bool IsSetPreClose
      {
         get { return m_IsSetPreClose; }
         set { m_IsSetPreClose = value; }
      }

      /// <summary>
      /// 是否是从K线节点打开的历史分时
      /// </summary>
      public bool IsKLineMinuteTik
      {
         get { return m_IsKLineMinuteTik; }
         set { m_IsKLineMinuteTik = value; }
      }

      /// <summary>
      /// 历史分时的日期 (the K-line node's time, "yyyyMMdd…"; its first 8 characters are the
      /// trade date).
      /// </summary>
      public string KLineMinuteDate
      {
         get { return m_KLineMinuteDate; }
         set { m_KLineMinuteDate = value; }
      }

      /// <summary>
      /// 图表水平移动(走走)
      /// </summary>
      public bool ChartlevelMove
      {
         get { return m_ChartlevelMove; }
         set { m_ChartlevelMove = value; }
      }

      /// <summary>
      /// The view is created once the goods and the window both exist.
      /// </summary>
      private void OnGoodsChanged()
      {
         if ( m_Goods != null && IsHandleCreated )
         {
            ApplyView();
         }
         Invalidate();
      }

      private void ApplyView()
      {
         if ( !QuoteChartManager.IsInited )
         {
            QuoteChartManager.Init();
         }
         if ( m_ViewCreated )
         {
            QuoteChartManager.UpdateChartView( this );
         }
         else
         {
            QuoteChartManager.CreateChartView( this );
            m_ViewCreated = true;
            m_CreatedHandle = ViewHanlde;
            QuoteChartManager.CreatedChartHandle.Add( m_CreatedHandle );
         }
      }

      protected override void OnHandleCreated( EventArgs e )
      {
         base.OnHandleCreated( e );
         if ( m_Goods != null )
         {
            ApplyView();
         }
      }

      protected override void OnHandleDestroyed( EventArgs e )
      {
         if ( m_ViewCreated )
         {
            QuoteChartManager.CreatedChartHandle.Remove( m_CreatedHandle );
            m_ViewCreated = false;
         }
         base.OnHandleDestroyed( e );
      }
   }
}
