// Stand-in for FINANCEPRICELib.PriceChartClass, the chart object of the FINANCEPRICELib COM
// chart engine (interop assembly Interop.FINANCEPRICELib). The engine is a renderer and is not
// rebuilt: this plain class draws no chart. It keeps what it is sent (wares, views, frame
// messages, history bytes, ticks, adjustment and mine info), answers the Get*/Export*/Is*
// calls from that, and raises RequestHistoryPrice when a view is created or its ware or cycle
// changes (a time-share view also when its trade date is set). Like the engine it owns the
// view's window (the view handle is its window handle, found with Control.FromHandle): it
// writes on it what it holds for the view as plain text (goods, cycle, bars and the last one,
// last tick, mines and adjustments), repaints it when the view's history or ticks arrive and on
// Refresh, and gives it the engine's right-click menu (分时 / K线 / 日线, 历史分时, 放大 / 缩小,
// 加入自选股 / 从自选股删除, 导出数据), whose clicks reach the container through OnMenuMessage.
// Like the engine it also asks its container through OnMenuMessage for an unknown ware's
// attributes (UNKNOWN_WARE_INFO) and, once a view's history has arrived, for the mines
// (information markers) of its time range (OpenRequestMine).
// History bars as it reads them: after the 10-byte header, 36 bytes each: int32 time (seconds
// since 1970-01-01 08:00), float32 open, high, low, close, double volume, double amount.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace FINANCEPRICELib
{
   public class PriceChartClass
   {
      /// <summary>
      /// Bars asked for by RequestHistoryPrice.
      /// </summary>
      public const int RequestBarCount = 300;

      // definedex.h / UserDefineWindowsMessage (Zalrilia.Apis.CommonControl): the frame messages and menu messages the
      // stand-in acts on.
      // change the cycle of a view, WPARAM = the new cycle (QuoteChartManager.cs:31)
      private const int FUN_CHANGE_VIEW_CYCLE = 1126;
      // the trade date of a view, "yyyyMMdd" (SetTradeDate)
      private const int FUN_SET_TRADE_DATE = 1137;
      private const int MSG_ADD_TO_CUSTOM_BOARD = 1227;
      private const int MSG_OPEN_CYCLE = 1231;
      private const int MSG_OPEN_REQUEST_MINE = 1233;
      private const int MSG_OPEN_KLINE_NODE = 1234;
      private const int MSG_DELETE_FROM_CUSTOM_BOARD = 1235;
      private const int MSG_OPEN_CLICK_EXPORT_DATA = 1238;
      private const int MSG_UNKNOWN_WARE_INFO = 1239;
      private const int MSG_VIEW_ZOOM_IN = 1240;
      private const int MSG_VIEW_ZOOM_OUT = 1241;
      // the cycles of the menu (CycleType): 分时 (its history is kept per trade date), K线, 日线
      private const int CycleMinuteTk = 1;
      private const int CycleKLine = 2;
      private const int CycleDay = 3;
      // A history reply: a 10-byte header, then 36-byte bars (QuoteChartManager.cs:833-846).
      private const int HistoryHeaderLength = 10;
      private const int HistoryBarLength = 36;
      private static readonly DateTime BarTimeBase = new DateTime( 1970, 1, 1, 8, 0, 0 );

      private class ChartView
      {
         public string Ware;
         public int Cycle;
         public int Exchange;
         // "yyyyMMdd" as last set (FUN_SET_TRADE_DATE), null before
         public string TradeDate;
      }

      private class TickPrice
      {
         public double Bid, Ask, High, Low, Last, Close, Open, Volume, Hold, BidSize, AskSize, Amount;
         public string Time;
      }

      private class MineInfo
      {
         public string Id, Time, Title;
         public int Type;
      }

      private class DataChangeDetail
      {
         public string Time;
         public double BounsPShare, AllotPShare, SubdiPShare, ConsolPShare, CashPShare, ScashPShare, AllotPrice, TrunPShare;
      }

      // History and ticks arrive on the network threads, the views are read on the window's.
      private readonly object m_Sync = new object();
      private Dictionary<string, WareAttributeClass> m_Wares = new Dictionary<string, WareAttributeClass>();
      private Dictionary<string, string> m_WareNames = new Dictionary<string, string>();
      private Dictionary<int, ChartView> m_Views = new Dictionary<int, ChartView>();
      // key "view msg" -> { first, second } parameter as last posted
      private Dictionary<string, string[]> m_Messages = new Dictionary<string, string[]>();
      // key "exchange ware cycle [date]" -> the reply bytes as received (a time-share reply under
      // the date of its bars and under "" as the latest)
      private Dictionary<string, byte[]> m_History = new Dictionary<string, byte[]>();
      // key "exchange ware"
      private Dictionary<string, TickPrice> m_Ticks = new Dictionary<string, TickPrice>();
      private Dictionary<string, List<MineInfo>> m_Mines = new Dictionary<string, List<MineInfo>>();
      private Dictionary<string, List<DataChangeDetail>> m_DataChanges = new Dictionary<string, List<DataChangeDetail>>();

      /// <summary>
      /// Raised when a view needs history: CreateChartView2, UpdateWareOfView2/3, a
      /// FUN_CHANGE_VIEW_CYCLE frame message, a cycle item of the view's menu and a new trade date
      /// of a time-share view. Start and end are empty (the latest RequestBarCount bars), for a
      /// time-share view with a trade date that day ("yyyyMMdd235959", "yyyyMMdd000000").
      /// </summary>
      public event _IPriceChartEvents_RequestHistoryPriceEventHandler RequestHistoryPrice;

      /// <summary>
      /// Menu and mouse messages of the views: UNKNOWN_WARE_INFO for a view's ware the engine
      /// has not been given (param: the ware), OpenRequestMine once a view's history has arrived
      /// (param: "last,first" bar time, yyyyMMddHHmmss), and the clicks of a view's menu.
      /// </summary>
      public event _IPriceChartEvents_OnMenuMessageEventHandler OnMenuMessage;

      #region wares

      public void AddWare( WareAttributeClass pWare )
      {
         lock ( m_Sync )
         {
            m_Wares[pWare.Ware] = pWare;
         }
      }

      public void UpdateWare( WareAttributeClass pWare )
      {
         lock ( m_Sync )
         {
            m_Wares[pWare.Ware] = pWare;
         }
      }

      public void SetWareName( string strWare, string strName )
      {
         lock ( m_Sync )
         {
            m_WareNames[strWare] = strName;
         }
      }

      public void Destory()
      {
         lock ( m_Sync )
         {
            m_Wares.Clear();
            m_WareNames.Clear();
            m_Views.Clear();
            m_Messages.Clear();
            m_History.Clear();
            m_Ticks.Clear();
            m_Mines.Clear();
            m_DataChanges.Clear();
         }
      }

      public void HideTip()
      {
      }

      /// <summary>
      /// Repaints every view.
      /// </summary>
      public void Refresh()
      {
         List<int> views;
         lock ( m_Sync )
         {
            views = new List<int>( m_Views.Keys );
         }
         foreach ( int view in views )
         {
            Repaint( view );
         }
      }

      #endregion

      #region views

      public void CreateChartView2( int lViewHandle, string strWare, int lCycle, int lExchangeCode )
      {
         ChartView view = new ChartView();
         view.Ware = strWare;
         view.Cycle = lCycle;
         view.Exchange = lExchangeCode;
         lock ( m_Sync )
         {
            m_Views[lViewHandle] = view;
         }
         ShowView( lViewHandle );
         RequestHistory( view );
      }

      public void UpdateWareOfView2( int lViewHandle, string strWare, int lExchangeCode )
      {
         ChartView view = GetView( lViewHandle );
         view.Ware = strWare;
         view.Exchange = lExchangeCode;
         RequestHistory( view );
      }

      public void UpdateWareOfView3( int lViewHandle, string strWare, int lExchangeCode, int lCycle )
      {
         ChartView view = GetView( lViewHandle );
         view.Ware = strWare;
         view.Exchange = lExchangeCode;
         view.Cycle = lCycle;
         RequestHistory( view );
      }

      /// <summary>
      /// The stand-in draws no cross line: 0 for every view.
      /// </summary>
      public void IsShowCrossLine( int lViewHandle, ref int pStatus )
      {
         pStatus = 0;
      }

      private ChartView GetView( int lViewHandle )
      {
         lock ( m_Sync )
         {
            ChartView view;
            if ( !m_Views.TryGetValue( lViewHandle, out view ) )
            {
               view = new ChartView();
               m_Views.Add( lViewHandle, view );
            }
            return view;
         }
      }

      /// <summary>
      /// Asks the container for the ware's attributes when it has none, then for the history.
      /// </summary>
      private void RequestHistory( ChartView view )
      {
         bool known;
         lock ( m_Sync )
         {
            known = m_Wares.ContainsKey( view.Ware );
         }
         if ( !known && OnMenuMessage != null )
         {
            OnMenuMessage( MSG_UNKNOWN_WARE_INFO, 0, view.Exchange, view.Ware, view.Ware );
         }
         if ( RequestHistoryPrice != null )
         {
            if ( view.Cycle == CycleMinuteTk && view.TradeDate != null )
            {
               RequestHistoryPrice( view.Exchange, view.Ware, view.TradeDate + "235959", view.TradeDate + "000000", RequestBarCount, view.Cycle );
            }
            else
            {
               RequestHistoryPrice( view.Exchange, view.Ware, string.Empty, string.Empty, RequestBarCount, view.Cycle );
            }
         }
      }

      /// <summary>
      /// Takes the window of a created view (the view handle is its window handle): the engine
      /// writes on it what it holds for the view and gives it its right-click menu.
      /// </summary>
      private void ShowView( int lViewHandle )
      {
         Control control = Control.FromHandle( new IntPtr( lViewHandle ) );
         if ( control == null )
         {
            return;
         }
         control.Paint -= new PaintEventHandler( View_Paint );
         control.Paint += new PaintEventHandler( View_Paint );
         if ( control.ContextMenuStrip == null )
         {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange( new ToolStripItem[] { MenuItem( control, "分时", MSG_OPEN_CYCLE, CycleMinuteTk ),
               MenuItem( control, "K线", MSG_OPEN_CYCLE, CycleKLine ), MenuItem( control, "日线", MSG_OPEN_CYCLE, CycleDay ), new ToolStripSeparator(),
               MenuItem( control, "历史分时", MSG_OPEN_KLINE_NODE, 0 ), MenuItem( control, "放大", MSG_VIEW_ZOOM_IN, 0 ),
               MenuItem( control, "缩小", MSG_VIEW_ZOOM_OUT, 0 ), new ToolStripSeparator(), MenuItem( control, "加入自选股", MSG_ADD_TO_CUSTOM_BOARD, 0 ),
               MenuItem( control, "从自选股删除", MSG_DELETE_FROM_CUSTOM_BOARD, 0 ), new ToolStripSeparator(), MenuItem( control, "导出数据", MSG_OPEN_CLICK_EXPORT_DATA, 0 ) } );
            // the engine knows the view's cycle; whether a click applies is the container's to decide
            menu.Opening += delegate
            {
               int cycle = GetView( control.Handle.ToInt32() ).Cycle;
               foreach ( ToolStripItem item in menu.Items )
               {
                  if ( item.Tag != null )
                  {
                     ( (ToolStripMenuItem)item ).Checked = (int)item.Tag == cycle;
                  }
               }
            };
            control.ContextMenuStrip = menu;
            control.Disposed += delegate { menu.Dispose(); };
         }
      }

      private void View_Paint( object sender, PaintEventArgs e )
      {
         Control control = (Control)sender;
         TextRenderer.DrawText( e.Graphics, ViewText( control.Handle.ToInt32() ), control.Font, control.ClientRectangle, control.ForeColor, TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak );
      }

      /// <summary>
      /// An item of a view's menu: its click goes to MenuClick with the view's handle at that time
      /// (a cycle item keeps its cycle in Tag).
      /// </summary>
      private ToolStripMenuItem MenuItem( Control control, string text, int lMessageType, int lCycle )
      {
         ToolStripMenuItem item = new ToolStripMenuItem( text );
         if ( lMessageType == MSG_OPEN_CYCLE )
         {
            item.Tag = lCycle;
         }
         item.Click += delegate { MenuClick( control.Handle.ToInt32(), lMessageType, lCycle ); };
         return item;
      }

      /// <summary>
      /// A click on a view's menu, told to the container through OnMenuMessage with the view's
      /// exchange and ware. A cycle item changes the view's cycle, tells it (OpenCycle: sub-type
      /// the cycle, parameter the view handle), asks for that cycle's history and repaints the
      /// view. A node click (OpenKLineNode; the stand-in has no mouse, the node is the view's last
      /// bar): sub-type the view's cycle, parameter the bar's time (yyyyMMddHHmmss; no message
      /// without bars). Any other message carries the view handle as its parameter
      /// (OpenClickExportData reads it so).
      /// </summary>
      private void MenuClick( int lViewHandle, int lMessageType, int lCycle )
      {
         ChartView view = GetView( lViewHandle );
         int subMessage = 0;
         string param = lViewHandle.ToString();
         if ( lMessageType == MSG_OPEN_CYCLE )
         {
            lock ( m_Sync )
            {
               view.Cycle = lCycle;
            }
            subMessage = lCycle;
         }
         else if ( lMessageType == MSG_OPEN_KLINE_NODE )
         {
            byte[] data;
            lock ( m_Sync )
            {
               data = History( view );
            }
            if ( BarCount( data ) == 0 )
            {
               return;
            }
            subMessage = view.Cycle;
            param = BarTime( data, BarCount( data ) - 1 ).ToString( "yyyyMMddHHmmss" );
         }
         if ( OnMenuMessage != null )
         {
            OnMenuMessage( lMessageType, subMessage, view.Exchange, view.Ware, param );
         }
         if ( lMessageType == MSG_OPEN_CYCLE )
         {
            RequestHistory( view );
            Repaint( lViewHandle );
         }
      }

      /// <summary>
      /// Repaints the view's window (the view handle is its window handle), on its thread.
      /// </summary>
      private static void Repaint( int lViewHandle )
      {
         Control control = Control.FromHandle( new IntPtr( lViewHandle ) );
         if ( control != null && control.IsHandleCreated && !control.IsDisposed )
         {
            control.BeginInvoke( new MethodInvoker( control.Invalidate ) );
         }
      }

      #endregion

      #region frame messages

      /// <summary>
      /// Keeps the parameters per view and message for GetFrameMessage2 (as decimal text).
      /// FUN_CHANGE_VIEW_CYCLE also changes the view's cycle and asks for its history.
      /// </summary>
      public void PostFrameMessage( int lViewHandle, int lMessage, int wParam, int lParam )
      {
         ChartView view;
         lock ( m_Sync )
         {
            m_Messages[lViewHandle + " " + lMessage] = new string[] { wParam.ToString(), lParam.ToString() };
            if ( lMessage != FUN_CHANGE_VIEW_CYCLE || !m_Views.TryGetValue( lViewHandle, out view ) )
            {
               return;
            }
            view.Cycle = wParam;
         }
         RequestHistory( view );
      }

      /// <summary>
      /// Keeps the parameters per view and message for GetFrameMessage2. A trade date that
      /// changes that of a time-share view asks for that day's history.
      /// </summary>
      public void PostFrameMessage2( int lViewHandle, int lMessage, string strParam1, string strParam2 )
      {
         ChartView view;
         lock ( m_Sync )
         {
            m_Messages[lViewHandle + " " + lMessage] = new string[] { strParam1, strParam2 };
            if ( lMessage != FUN_SET_TRADE_DATE || !m_Views.TryGetValue( lViewHandle, out view ) || view.TradeDate == strParam1 )
            {
               return;
            }
            view.TradeDate = strParam1;
            if ( view.Cycle != CycleMinuteTk )
            {
               return;
            }
         }
         RequestHistory( view );
      }

      /// <summary>
      /// Hands back the parameters last posted to this view with this message; leaves both
      /// untouched when none was posted.
      /// </summary>
      public void GetFrameMessage2( int lViewHandle, int lMessage, ref string pStr1, ref string pSubRet )
      {
         string[] param;
         lock ( m_Sync )
         {
            if ( !m_Messages.TryGetValue( lViewHandle + " " + lMessage, out param ) )
            {
               return;
            }
         }
         pStr1 = param[0];
         pSubRet = param[1];
      }

      #endregion

      #region history, ticks, information

      /// <summary>
      /// Keeps a history reply as received, replacing the previous one of the same exchange,
      /// ware and cycle (a time-share: and the same date of its first bar). Header as
      /// QuoteChartManager.ResponseHistoryData reads it: byte 0 the request type (cycle + '0'),
      /// byte 1 the exchange, bytes 2-7 the ware code. Then repaints the views showing it and
      /// asks for their mines.
      /// </summary>
      public void ResponseHistoryPrice( byte[] pData, int lLength )
      {
         if ( lLength < HistoryHeaderLength )
         {
            return;
         }
         byte[] data = new byte[lLength];
         Array.Copy( pData, data, lLength );
         int cycle = data[0] - '0';
         int exchange = data[1];
         string ware = Encoding.UTF8.GetString( data, 2, 6 ).Trim( ' ', '\0' );
         int bars = BarCount( data );
         List<int> views = new List<int>();
         lock ( m_Sync )
         {
            m_History[HistoryKey( exchange, ware, cycle, string.Empty )] = data;
            if ( cycle == CycleMinuteTk && bars > 0 )
            {
               m_History[HistoryKey( exchange, ware, cycle, BarTime( data, 0 ).ToString( "yyyyMMdd" ) )] = data;
            }
            foreach ( KeyValuePair<int, ChartView> view in m_Views )
            {
               if ( History( view.Value ) == data )
               {
                  views.Add( view.Key );
               }
            }
         }
         foreach ( int view in views )
         {
            Repaint( view );
         }
         if ( views.Count > 0 && bars > 0 && OnMenuMessage != null )
         {
            OnMenuMessage( MSG_OPEN_REQUEST_MINE, 0, exchange, ware, BarTime( data, bars - 1 ).ToString( "yyyyMMddHHmmss" ) + "," + BarTime( data, 0 ).ToString( "yyyyMMddHHmmss" ) );
         }
      }

      /// <summary>
      /// Hands back the history reply held for the view (or, for another view handle, for the
      /// exchange, ware and cycle): the whole reply, header included, as a byte[], and its number
      /// of bars; null and 0 when none is held. The time bounds are not applied.
      /// </summary>
      public void ExportHistoryPrice( int lViewHandle, int lExchangeCode, string strWare, string strEndTime, string strStartTime, int lCycle, ref object pData, ref int pCount )
      {
         byte[] data;
         lock ( m_Sync )
         {
            ChartView view;
            if ( m_Views.TryGetValue( lViewHandle, out view ) && view.Exchange == lExchangeCode && view.Ware == strWare && view.Cycle == lCycle )
            {
               data = History( view );
            }
            else
            {
               m_History.TryGetValue( HistoryKey( lExchangeCode, strWare, lCycle, string.Empty ), out data );
            }
         }
         pData = data;
         pCount = BarCount( data );
      }

      public void UpdateTickPrice3( string strWare, double dbBid, double dbAsk, double dbHigh, double dbLow, double dbLast, double dbClose, double dbOpen, double dbVolume, double dbHold, double dbBidSize, double dbAskSize, string strTime, int lExchangeCode, double dbAmount )
      {
         TickPrice tick = new TickPrice();
         tick.Bid = dbBid;
         tick.Ask = dbAsk;
         tick.High = dbHigh;
         tick.Low = dbLow;
         tick.Last = dbLast;
         tick.Close = dbClose;
         tick.Open = dbOpen;
         tick.Volume = dbVolume;
         tick.Hold = dbHold;
         tick.BidSize = dbBidSize;
         tick.AskSize = dbAskSize;
         tick.Time = strTime;
         tick.Amount = dbAmount;
         List<int> views = new List<int>();
         lock ( m_Sync )
         {
            m_Ticks[lExchangeCode + " " + strWare] = tick;
            foreach ( KeyValuePair<int, ChartView> view in m_Views )
            {
               if ( view.Value.Exchange == lExchangeCode && view.Value.Ware == strWare )
               {
                  views.Add( view.Key );
               }
            }
         }
         foreach ( int view in views )
         {
            Repaint( view );
         }
      }

      /// <summary>
      /// Adjustment (复权) information of a ware, kept in the order received.
      /// </summary>
      public void AddDataChangeDetailInfo( string bstrTime, double dbBounsPShare, double dbAllotPShare, double dbSubdiPShare, double dbConsolPShare, double dbCashPShare, double dbScashPShare, double dbAllotPrice, double dbTrunPShare, int lExchangeCode, string strWare )
      {
         DataChangeDetail detail = new DataChangeDetail();
         detail.Time = bstrTime;
         detail.BounsPShare = dbBounsPShare;
         detail.AllotPShare = dbAllotPShare;
         detail.SubdiPShare = dbSubdiPShare;
         detail.ConsolPShare = dbConsolPShare;
         detail.CashPShare = dbCashPShare;
         detail.ScashPShare = dbScashPShare;
         detail.AllotPrice = dbAllotPrice;
         detail.TrunPShare = dbTrunPShare;
         string key = lExchangeCode + " " + strWare;
         lock ( m_Sync )
         {
            if ( !m_DataChanges.ContainsKey( key ) )
            {
               m_DataChanges.Add( key, new List<DataChangeDetail>() );
            }
            m_DataChanges[key].RemoveAll( d => d.Time == bstrTime );
            m_DataChanges[key].Add( detail );
         }
      }

      /// <summary>
      /// Mine (地雷, information marker) of a ware; one with the same id replaces the earlier one.
      /// </summary>
      public void AddMineInfo( string strId, int lType, string strTime, string strTitle, string strWare, int lExchangeCode )
      {
         MineInfo mine = new MineInfo();
         mine.Id = strId;
         mine.Type = lType;
         mine.Time = strTime;
         mine.Title = strTitle;
         string key = lExchangeCode + " " + strWare;
         lock ( m_Sync )
         {
            if ( !m_Mines.ContainsKey( key ) )
            {
               m_Mines.Add( key, new List<MineInfo>() );
            }
            m_Mines[key].RemoveAll( m => m.Id == strId );
            m_Mines[key].Add( mine );
         }
      }

      #endregion

      /// <summary>
      /// What the chart holds for one view, as plain text lines (written on the view's window):
      /// Goods (exchange, code, name), Cycle (a time-share: and its trade date), Bars (bars and
      /// bytes of the history reply held), Last bar (time of the last bar: its first 4 bytes as
      /// seconds since 1970-01-01 08:00, read as ResponseHistoryData reads the first; and its
      /// close), Last tick (last price and time), Mines and adjustments (how many of the ware).
      /// Empty for an unknown view.
      /// </summary>
      private string ViewText( int lViewHandle )
      {
         lock ( m_Sync )
         {
            ChartView view;
            if ( !m_Views.TryGetValue( lViewHandle, out view ) )
            {
               return string.Empty;
            }
            string name;
            m_WareNames.TryGetValue( view.Ware, out name );
            byte[] data = History( view );
            int bars = BarCount( data );
            string key = view.Exchange + " " + view.Ware;
            TickPrice tick;
            m_Ticks.TryGetValue( key, out tick );
            List<MineInfo> mines;
            m_Mines.TryGetValue( key, out mines );
            List<DataChangeDetail> changes;
            m_DataChanges.TryGetValue( key, out changes );

            StringBuilder text = new StringBuilder();
            text.AppendLine( "Goods: " + view.Exchange + " " + view.Ware + " " + name );
            text.AppendLine( "Cycle: " + view.Cycle + ( view.Cycle == CycleMinuteTk && view.TradeDate != null ? " " + view.TradeDate : "" ) );
            text.AppendLine( "Bars: " + bars + " (" + ( data == null ? 0 : data.Length ) + " bytes)" );
            if ( bars > 0 )
            {
               int offset = HistoryHeaderLength + ( bars - 1 ) * HistoryBarLength;
               text.AppendLine( "Last bar: " + BarTime( data, bars - 1 ).ToString( "yyyy-MM-dd HH:mm:ss" ) + " close " + BitConverter.ToSingle( data, offset + 16 ) );
            }
            else
            {
               text.AppendLine( "Last bar: -" );
            }
            text.AppendLine( "Last tick: " + ( tick == null ? "-" : tick.Last + " " + tick.Time ) );
            text.Append( "Mines: " + ( mines == null ? 0 : mines.Count ) + ", adjustments: " + ( changes == null ? 0 : changes.Count ) );
            return text.ToString();
         }
      }

      /// <summary>
      /// The history held for the view (under m_Sync): a time-share view with a trade date that
      /// day's, else the latest of its exchange, ware and cycle.
      /// </summary>
      private byte[] History( ChartView view )
      {
         byte[] data;
         string date = view.Cycle == CycleMinuteTk && view.TradeDate != null ? view.TradeDate : string.Empty;
         m_History.TryGetValue( HistoryKey( view.Exchange, view.Ware, view.Cycle, date ), out data );
         return data;
      }

      private static string HistoryKey( int exchange, string ware, int cycle, string date )
      {
         return exchange + " " + ware + " " + cycle + " " + date;
      }

      private static int BarCount( byte[] data )
      {
         return data == null ? 0 : ( data.Length - HistoryHeaderLength ) / HistoryBarLength;
      }

      private static DateTime BarTime( byte[] data, int bar )
      {
         return BarTimeBase.AddSeconds( BitConverter.ToInt32( data, HistoryHeaderLength + bar * HistoryBarLength ) );
      }
   }
}
