using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommBiz.DataModel;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Quote.Messages;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 主窗口的其它请求与推送: the notices (a notices window, opened when they arrive after login
   /// and from the menu), the condition selector and the data distill (table windows from the
   /// menu), the warrant and goods value data of a goods (RequestGoodsData), and the trading date
   /// and exchange state of the quote servers' pushes in the status bar.
   /// </summary>
   public partial class MainForm
   {
      private const string ActionNotices = "Notices";
      private const string ActionConditionIndex = "ConditionIndex";
      private const string ActionDataDistill = "DataDistill";

      private ToolStripStatusLabel lblTrading;

      /// <summary>
      /// 各交易所的交易日与行情状态, by exchange code
      /// </summary>
      private SortedDictionary<string, DateTime> tradeDates = new SortedDictionary<string, DateTime>();
      private SortedDictionary<string, QuoteControlMessage> exchangeStates = new SortedDictionary<string, QuoteControlMessage>();

      /// <summary>
      /// 已收到的公告, by ID, and the newest MDate (the next request asks for later ones)
      /// </summary>
      private Dictionary<string, Notice> notices = new Dictionary<string, Notice>();
      private DateTime lastNoticeTime = DateTime.MinValue;
      private NoticeForm noticeForm;

      private DataTableForm conditionForm;
      private DataTableForm distillForm;

      /// <summary>
      /// 请求了权证与品种值数据的商品, by "exchange code"
      /// </summary>
      private Dictionary<string, QuoteGoods> dataGoods = new Dictionary<string, QuoteGoods>();

      /// <summary>
      /// 商品的权证或品种值数据已写入 (raised on the network thread)
      /// </summary>
      public event EventHandler<QuoteGoodsEventArgs> GoodsDataReceived;

      partial void InitRequests()
      {
         lblTrading = new ToolStripStatusLabel();
         ToolStrip statusStrip = lblLink.Owner;
         statusStrip.Items.Insert( statusStrip.Items.IndexOf( lblLink ) + 1, lblTrading );

         actions[ActionNotices] = ShowNotices;
         actions[ActionConditionIndex] = ShowConditionIndex;
         actions[ActionDataDistill] = ShowDataDistill;

         LinkerManager.Response += new EventHandler<ResponseEventArgs>( Requests_Response );
         LinkerManager.GoodsGroupConfigUp += new EventHandler<GoodsGroupConfigEventArgs>( LinkerManager_GoodsGroupConfigUp );
         LinkerManager.QuoteControl += new EventHandler<QuoteControlMessageEventArgs>( LinkerManager_QuoteControl );
         this.Shown += delegate { LinkerManager.RequestNotice( PremissionHelper.UserGroupCode, lastNoticeTime ); };
         this.Disposed += delegate
         {
            LinkerManager.Response -= new EventHandler<ResponseEventArgs>( Requests_Response );
            LinkerManager.GoodsGroupConfigUp -= new EventHandler<GoodsGroupConfigEventArgs>( LinkerManager_GoodsGroupConfigUp );
            LinkerManager.QuoteControl -= new EventHandler<QuoteControlMessageEventArgs>( LinkerManager_QuoteControl );
         };
      }

      /// <summary>
      /// 状态栏的交易日与各交易所的行情状态, e.g. "交易日 2025-06-13  81:开市  17:收市"
      /// </summary>
      public string TradingStatusText
      {
         get
         {
            lock ( tradeDates )
            {
               List<string> dates = new List<string>();
               foreach ( DateTime date in tradeDates.Values )
               {
                  if ( !dates.Contains( date.ToString( "yyyy-MM-dd" ) ) )
                  {
                     dates.Add( date.ToString( "yyyy-MM-dd" ) );
                  }
               }
               List<string> states = new List<string>();
               foreach ( KeyValuePair<string, QuoteControlMessage> state in exchangeStates )
               {
                  states.Add( ExchangeName( state.Key ) + ":" + StateText( state.Value ) );
               }
               return dates.Count == 0 && states.Count == 0 ? string.Empty
                  : ( "交易日 " + string.Join( "/", dates.ToArray() ) + "  " + string.Join( "  ", states.ToArray() ) ).Trim();
            }
         }
      }

      /// <summary>
      /// 请求商品的权证数据与品种值数据 (52 周高低、市值); the replies are written into the goods
      /// and GoodsDataReceived is raised.
      /// </summary>
      public void RequestGoodsData( QuoteGoods goods )
      {
         lock ( dataGoods )
         {
            dataGoods[goods.ExchangeCode + " " + goods.GoodsCode] = goods;
         }
         LinkerManager.RequestWarrantData( goods );
         LinkerManager.RequestGoodsValueData( goods );
      }

      /// <summary>
      /// 公告: the window with the notices received so far, and a request for later ones
      /// </summary>
      private void ShowNotices()
      {
         OpenNoticeForm();
         LinkerManager.RequestNotice( PremissionHelper.UserGroupCode, lastNoticeTime );
      }

      private void OpenNoticeForm()
      {
         if ( noticeForm == null || noticeForm.IsDisposed )
         {
            noticeForm = new NoticeForm();
            noticeForm.Owner = this;
         }
         lock ( notices )
         {
            noticeForm.SetNotices( notices.Values );
         }
         noticeForm.Show();
         noticeForm.Activate();
      }

      /// <summary>
      /// 条件选股: the factor list (its Compare and Value can be edited) and the comparison options;
      /// "选股" asks for the goods of the market meeting the selected factors' conditions.
      /// </summary>
      private void ShowConditionIndex()
      {
         if ( conditionForm == null || conditionForm.IsDisposed )
         {
            conditionForm = new DataTableForm( "条件选股" );
            conditionForm.Owner = this;
            conditionForm.SetAction( "市场", "81", "选股", delegate { RequestIndexContent(); } );
         }
         conditionForm.Show();
         conditionForm.Activate();
         LinkerManager.RequestConditionIndex( string.Empty );
      }

      /// <summary>
      /// 指标内容请求: a first row with the sort flag (1, by value) and the market, then one row per
      /// selected factor (ID, Compare, Value)
      /// </summary>
      private void RequestIndexContent()
      {
         DataTable conditions = new DataTable( "Condition" );
         conditions.Columns.Add( "ID" );
         conditions.Columns.Add( "Compare" );
         conditions.Columns.Add( "Value" );
         conditions.Rows.Add( "1", conditionForm.Input, string.Empty );
         foreach ( DataRow factor in conditionForm.SelectedDataRows )
         {
            conditions.Rows.Add( factor["ID"], factor["Compare"], factor["Value"] );
         }
         LinkerManager.RequestIndexContent( conditions );
      }

      /// <summary>
      /// 数据一览: the catalog; "展开" asks for the selected items of the goods typed (comma separated).
      /// </summary>
      private void ShowDataDistill()
      {
         if ( distillForm == null || distillForm.IsDisposed )
         {
            distillForm = new DataTableForm( "数据一览" );
            distillForm.Owner = this;
            distillForm.SetAction( "品种", "00001,00005,00700", "展开", delegate
            {
               LinkerManager.RequestDistllContent( distillForm.SelectedDataRows, distillForm.Input );
            } );
         }
         distillForm.Show();
         distillForm.Activate();
         LinkerManager.RequestDataDistillCatalog( string.Empty );
      }

      /// <summary>
      /// 应答 (network thread): goods data is written at once, windows are updated on the window's thread.
      /// </summary>
      private void Requests_Response( object sender, ResponseEventArgs e )
      {
         switch ( (AppFunction)e.FunCode )
         {
            case AppFunction.NoticePublishRequest:
               ReceiveNotices( (List<Notice>)e.Data );
               break;
            case AppFunction.WarrantData:
               WarrantResponseData warrant = (WarrantResponseData)e.Data;
               ApplyGoodsData( warrant.ExchangeCode, warrant.GoodsCode, warrant );
               break;
            case AppFunction.AdditionalQuoteData:
               ExtendInfoResponseData info = (ExtendInfoResponseData)e.Data;
               ApplyGoodsData( info.ExchangeCode, info.GoodsCode, info );
               break;
            case AppFunction.FactorList:
               DataTable factors = ToTable( "FactorList", (CacheResponseData)e.Data );
               OnWindowThread( delegate { if ( conditionForm != null && !conditionForm.IsDisposed ) conditionForm.Table = factors; } );
               break;
            case AppFunction.FactorOption:
               string options = OptionsText( (XmlDocument)e.Data );
               OnWindowThread( delegate { if ( conditionForm != null && !conditionForm.IsDisposed ) conditionForm.Note = options; } );
               break;
            case AppFunction.FactorContent:
               ShowTable( "选股结果", (DataTable)e.Data );
               break;
            case AppFunction.DataExtractorList:
               DataTable catalog = ToTable( "DataExtractorList", (CacheResponseData)e.Data );
               OnWindowThread( delegate { if ( distillForm != null && !distillForm.IsDisposed ) distillForm.Table = catalog; } );
               break;
            case AppFunction.ReqDataDistllContent:
               ShowTable( "数据展开", (DataTable)e.Data );
               break;
         }
      }

      /// <summary>
      /// 新公告: kept by ID; the notices window opens (or is refreshed) when there are any
      /// </summary>
      private void ReceiveNotices( List<Notice> received )
      {
         lock ( notices )
         {
            foreach ( Notice notice in received )
            {
               notices[notice.ID] = notice;
               if ( notice.MDate > lastNoticeTime )
               {
                  lastNoticeTime = notice.MDate;
               }
            }
            if ( notices.Count == 0 )
            {
               return;
            }
         }
         OnWindowThread( OpenNoticeForm );
      }

      /// <summary>
      /// 写入请求了数据的商品: warrant data (WarrantResponseData) or goods value data
      /// (ExtendInfoResponseData; its 5-day volume per minute has no QuoteGoods field)
      /// </summary>
      private void ApplyGoodsData( string exchangeCode, string goodsCode, object data )
      {
         QuoteGoods goods;
         lock ( dataGoods )
         {
            if ( !dataGoods.TryGetValue( exchangeCode + " " + goodsCode, out goods ) )
            {
               return;
            }
         }
         WarrantResponseData warrant = data as WarrantResponseData;
         if ( warrant != null )
         {
            goods.ImpliedVolatility = warrant.ImpliedVolatility;
            goods.EntitlementRatio = warrant.EntitlementRatio;
            goods.ExercisePrice = warrant.ExercisePrice;
            goods.OutRate = warrant.OutRate;
            goods.TotalQuantity = warrant.TotalQuantity;
            goods.CallPrice = warrant.CallPrice;
            goods.OutstandingQuantity = warrant.OutstandingQuantity;
            goods.OutBidVolume = warrant.OutBidVolume;
            goods.OutBidAverage = warrant.OutBidAverage;
            goods.OutAskVolume = warrant.OutAskVolume;
            goods.OutAskAverage = warrant.OutAskAverage;
            goods.LastTradeDate = warrant.LastTradeDate;
            goods.MaturityDays = warrant.MaturityDays;
         }
         else
         {
            ExtendInfoResponseData info = (ExtendInfoResponseData)data;
            goods.YearHigh = info.YearHigh;
            goods.YearLow = info.YearLow;
            goods.TotalMarketValue = info.MarketValue;
         }
         if ( GoodsDataReceived != null )
         {
            GoodsDataReceived( this, new QuoteGoodsEventArgs( goods ) );
         }
      }

      /// <summary>
      /// 交易日推送 (and open/close times): the group's trading date by exchange
      /// </summary>
      private void LinkerManager_GoodsGroupConfigUp( object sender, GoodsGroupConfigEventArgs e )
      {
         if ( e.Config.TradeDate == DateTime.MinValue )
         {
            return;
         }
         lock ( tradeDates )
         {
            tradeDates[e.Config.ExchangeCode] = e.Config.TradeDate;
         }
         OnWindowThread( ShowTradingStatus );
      }

      /// <summary>
      /// 行情控制推送: the exchange's state (a message for a whole exchange or one of its groups)
      /// </summary>
      private void LinkerManager_QuoteControl( object sender, QuoteControlMessageEventArgs e )
      {
         lock ( tradeDates )
         {
            exchangeStates[e.Goods.ExchangeCode] = e.Message;
         }
         OnWindowThread( ShowTradingStatus );
      }

      private void ShowTradingStatus()
      {
         lblTrading.Text = TradingStatusText;
      }

      private static string ExchangeName( string code )
      {
         if ( ExchangeManager.Exchanges.Contains( code ) && !string.IsNullOrEmpty( ExchangeManager.Exchanges[code].Abbreviation ) )
         {
            return ExchangeManager.Exchanges[code].Abbreviation;
         }
         return code;
      }

      private static string StateText( QuoteControlMessage message )
      {
         switch ( message )
         {
            case QuoteControlMessage.QuoteOpen:
               return "开市";
            case QuoteControlMessage.QuoteClose:
               return "收市";
            case QuoteControlMessage.QuoteClear:
               return "清盘";
            case QuoteControlMessage.BalancePrice:
               return "竞价";
            default:
               return message.ToString();
         }
      }

      /// <summary>
      /// 结果表窗口 (a new one per reply)
      /// </summary>
      private void ShowTable( string title, DataTable table )
      {
         OnWindowThread( delegate
         {
            DataTableForm form = new DataTableForm( title );
            form.Owner = this;
            form.Table = table;
            form.Note = table.Rows.Count + " 行";
            form.Show();
         } );
      }

      /// <summary>
      /// 缓存清单的行 (dictionaries) as a table: the columns in the order the keys first appear
      /// </summary>
      private static DataTable ToTable( string name, CacheResponseData data )
      {
         DataTable table = new DataTable( name );
         foreach ( Dictionary<string, string> item in data.DataCollection )
         {
            foreach ( string key in item.Keys )
            {
               if ( !table.Columns.Contains( key ) )
               {
                  table.Columns.Add( key );
               }
            }
         }
         foreach ( Dictionary<string, string> item in data.DataCollection )
         {
            DataRow row = table.NewRow();
            foreach ( KeyValuePair<string, string> field in item )
            {
               row[field.Key] = field.Value;
            }
            table.Rows.Add( row );
         }
         return table;
      }

      /// <summary>
      /// 比较方式: the option rows (Code elements "key value") as "value value" each
      /// </summary>
      private static string OptionsText( XmlDocument options )
      {
         List<string> rows = new List<string>();
         foreach ( XmlNode row in options.SelectNodes( "/configuration/Translation/Row" ) )
         {
            List<string> values = new List<string>();
            foreach ( XmlNode code in row.SelectNodes( "Code" ) )
            {
               values.Add( code.InnerText.Substring( code.InnerText.IndexOf( ' ' ) + 1 ) );
            }
            rows.Add( string.Join( " ", values.ToArray() ) );
         }
         return "比较方式: " + string.Join( "  ", rows.ToArray() );
      }

      private void OnWindowThread( MethodInvoker action )
      {
         if ( IsHandleCreated && !IsDisposed )
         {
            BeginInvoke( action );
         }
      }
   }
}
