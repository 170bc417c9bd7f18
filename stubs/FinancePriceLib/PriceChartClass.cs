// Stand-in for FINANCEPRICELib.PriceChartClass, the chart object of the FINANCEPRICELib COM
// chart engine (interop assembly Interop.FINANCEPRICELib). The engine is a renderer and is not
// rebuilt: this plain class draws nothing. It keeps what it is sent (wares, views, frame
// messages, history bytes, ticks, adjustment and mine info), answers the Get*/Export*/Is*
// calls from that, and raises RequestHistoryPrice when a view is created or its ware or cycle
// changes. GetViewSummary returns what it holds for one view as plain text.
using System;
using System.Collections.Generic;
using System.Text;

namespace FINANCEPRICELib
{
   public class PriceChartClass
   {
      /// <summary>
      /// Bars asked for by RequestHistoryPrice.
      /// </summary>
      public const int RequestBarCount = 300;

      // definedex.h: change the cycle of a view, WPARAM = the new cycle (QuoteChartManager.cs:31).
      private const int FUN_CHANGE_VIEW_CYCLE = 1126;
      // A history reply: a 10-byte header, then 36-byte bars (QuoteChartManager.cs:833-846).
      private const int HistoryHeaderLength = 10;
      private const int HistoryBarLength = 36;

      private class ChartView
      {
         public string Ware;
         public int Cycle;
         public int Exchange;
         // The stand-in draws no cross line.
         public int CrossLine;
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

      private Dictionary<string, WareAttributeClass> m_Wares = new Dictionary<string, WareAttributeClass>();
      private Dictionary<string, string> m_WareNames = new Dictionary<string, string>();
      private Dictionary<int, ChartView> m_Views = new Dictionary<int, ChartView>();
      // key "view msg" -> { first, second } parameter as last posted
      private Dictionary<string, string[]> m_Messages = new Dictionary<string, string[]>();
      // key "exchange ware cycle" -> the reply bytes as received
      private Dictionary<string, byte[]> m_History = new Dictionary<string, byte[]>();
      // key "exchange ware"
      private Dictionary<string, TickPrice> m_Ticks = new Dictionary<string, TickPrice>();
      private Dictionary<string, List<MineInfo>> m_Mines = new Dictionary<string, List<MineInfo>>();
      private Dictionary<string, List<DataChangeDetail>> m_DataChanges = new Dictionary<string, List<DataChangeDetail>>();

      /// <summary>
      /// Raised when a view needs history: CreateChartView2, UpdateWareOfView2/3 and a
      /// FUN_CHANGE_VIEW_CYCLE frame message. Start and end are empty (the latest
      /// RequestBarCount bars).
      /// </summary>
      public event _IPriceChartEvents_RequestHistoryPriceEventHandler RequestHistoryPrice;

      /// <summary>
      /// Menu and mouse messages of the views. The stand-in has no user input, so it never
      /// raises this event.
      /// </summary>
      public event _IPriceChartEvents_OnMenuMessageEventHandler OnMenuMessage;

      #region wares

      public void AddWare( WareAttributeClass pWare )
      {
         m_Wares[pWare.Ware] = pWare;
      }

      public void UpdateWare( WareAttributeClass pWare )
      {
         m_Wares[pWare.Ware] = pWare;
      }

      public void SetWareName( string strWare, string strName )
      {
         m_WareNames[strWare] = strName;
      }

      public void Destory()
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

      public void HideTip()
      {
      }

      public void Refresh()
      {
      }

      #endregion

      #region views

      public void CreateChartView2( int lViewHandle, string strWare, int lCycle, int lExchangeCode )
      {
         ChartView view = new ChartView();
         view.Ware = strWare;
         view.Cycle = lCycle;
         view.Exchange = lExchangeCode;
         m_Views[lViewHandle] = view;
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

      public void IsShowCrossLine( int lViewHandle, ref int pStatus )
      {
         pStatus = GetView( lViewHandle ).CrossLine;
      }

      private ChartView GetView( int lViewHandle )
      {
         ChartView view;
         if ( !m_Views.TryGetValue( lViewHandle, out view ) )
         {
            view = new ChartView();
            m_Views.Add( lViewHandle, view );
         }
         return view;
      }

      private void RequestHistory( ChartView view )
      {
         if ( RequestHistoryPrice != null )
         {
            RequestHistoryPrice( view.Exchange, view.Ware, string.Empty, string.Empty, RequestBarCount, view.Cycle );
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
         m_Messages[lViewHandle + " " + lMessage] = new string[] { wParam.ToString(), lParam.ToString() };
         if ( lMessage == FUN_CHANGE_VIEW_CYCLE && m_Views.ContainsKey( lViewHandle ) )
         {
            m_Views[lViewHandle].Cycle = wParam;
            RequestHistory( m_Views[lViewHandle] );
         }
      }

      public void PostFrameMessage2( int lViewHandle, int lMessage, string strParam1, string strParam2 )
      {
         m_Messages[lViewHandle + " " + lMessage] = new string[] { strParam1, strParam2 };
      }

      /// <summary>
      /// Hands back the parameters last posted to this view with this message; leaves both
      /// untouched when none was posted.
      /// </summary>
      public void GetFrameMessage2( int lViewHandle, int lMessage, ref string pStr1, ref string pSubRet )
      {
         string[] param;
         if ( m_Messages.TryGetValue( lViewHandle + " " + lMessage, out param ) )
         {
            pStr1 = param[0];
            pSubRet = param[1];
         }
      }

      #endregion

      #region history, ticks, information

      /// <summary>
      /// Keeps a history reply as received, replacing the previous one of the same exchange,
      /// ware and cycle. Header as QuoteChartManager.ResponseHistoryData reads it: byte 0 the
      /// request type (cycle + '0'), byte 1 the exchange, bytes 2-7 the ware code.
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
         m_History[HistoryKey( exchange, ware, cycle )] = data;
      }

      /// <summary>
      /// Hands back the history reply held for the exchange, ware and cycle (the whole reply,
      /// header included, as a byte[]) and its number of bars; null and 0 when none is held.
      /// The time bounds are not applied.
      /// </summary>
      public void ExportHistoryPrice( int lViewHandle, int lExchangeCode, string strWare, string strEndTime, string strStartTime, int lCycle, ref object pData, ref int pCount )
      {
         byte[] data;
         m_History.TryGetValue( HistoryKey( lExchangeCode, strWare, lCycle ), out data );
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
         m_Ticks[lExchangeCode + " " + strWare] = tick;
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
         if ( !m_DataChanges.ContainsKey( key ) )
         {
            m_DataChanges.Add( key, new List<DataChangeDetail>() );
         }
         m_DataChanges[key].Add( detail );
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
         if ( !m_Mines.ContainsKey( key ) )
         {
            m_Mines.Add( key, new List<MineInfo>() );
         }
         m_Mines[key].RemoveAll( m => m.Id == strId );
         m_Mines[key].Add( mine );
      }

      #endregion

      /// <summary>
      /// What the chart holds for one view, as plain text lines:
      /// Goods (exchange, code, name), Cycle, Bars (bars and bytes of the history reply held),
      /// Last bar (time of the last bar: its first 4 bytes as seconds since 1970-01-01 08:00,
      /// read as ResponseHistoryData reads the first), Last tick (last price and time).
      /// Empty for an unknown view.
      /// </summary>
      public string GetViewSummary( int lViewHandle )
      {
         ChartView view;
         if ( !m_Views.TryGetValue( lViewHandle, out view ) )
         {
            return string.Empty;
         }
         string name;
         m_WareNames.TryGetValue( view.Ware, out name );
         byte[] data;
         m_History.TryGetValue( HistoryKey( view.Exchange, view.Ware, view.Cycle ), out data );
         int bars = BarCount( data );
         TickPrice tick;
         m_Ticks.TryGetValue( view.Exchange + " " + view.Ware, out tick );

         StringBuilder text = new StringBuilder();
         text.AppendLine( "Goods: " + view.Exchange + " " + view.Ware + " " + name );
         text.AppendLine( "Cycle: " + view.Cycle );
         text.AppendLine( "Bars: " + bars + " (" + ( data == null ? 0 : data.Length ) + " bytes)" );
         if ( bars > 0 )
         {
            int seconds = BitConverter.ToInt32( data, HistoryHeaderLength + ( bars - 1 ) * HistoryBarLength );
            text.AppendLine( "Last bar: " + new DateTime( 1970, 1, 1, 8, 0, 0 ).AddSeconds( seconds ).ToString( "yyyy-MM-dd HH:mm:ss" ) );
         }
         else
         {
            text.AppendLine( "Last bar: -" );
         }
         text.Append( "Last tick: " + ( tick == null ? "-" : tick.Last + " " + tick.Time ) );
         return text.ToString();
      }

      private static string HistoryKey( int exchange, string ware, int cycle )
      {
         return exchange + " " + ware + " " + cycle;
      }

      private static int BarCount( byte[] data )
      {
         return data == null ? 0 : ( data.Length - HistoryHeaderLength ) / HistoryBarLength;
      }
   }
}
