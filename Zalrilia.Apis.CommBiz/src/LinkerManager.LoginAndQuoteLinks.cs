/*
 * Sends logon and cache requests over the app link, groups quote request rows into one table per
 * quote server, and turns quote-link replies and pushes into LinkerManager's static events.
 * Request tables are filled under the shared AddSendRequest lock and sent through the links in
 * netlinkerList. Goods-group configs in GroupConfigManager.Configs get new trade dates and open,
 * close and clearing times, and each change raises GoodsGroupConfigUp. Quote-permission replies
 * update the link status before Response is raised, and control pushes become one QuoteControl or
 * QuoteControl2 event per goods group.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.CommonControl.Quote;
using Zalrilia.Apis.CommBiz.DataModel;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Diagnostics;
using Zalrilia.Messages;
using Zalrilia.Quote;

namespace Zalrilia.Apis.CommBiz
{
   public static partial class LinkerManager
   {
      #region 登陆与缓存数据请求

      /// <summary>
      /// 用户登陆：经应用链路（InitAppLinker 建立并连通后）发送登陆包，版本为本程序的版本。
      /// 应答经 Response 事件返回（ServerType.App，AppFunction.LogOn，LogOnResponseData）。
      /// </summary>
      public static void Login( string userName, string password )
      {
         // The version string comes from the entry assembly, that is, the process that started,
         // rather than from this library.
         AppLink.Login( userName, password, Assembly.GetEntryAssembly().GetName().Version.ToString() );
      }

      /// <summary>
      /// 临时链路（CreateTempAppLink，登陆前修改密码用）的登陆：登陆成功经 TempResponse 事件通知。
      /// </summary>
      public static void TempLogin( string userName, string password )
      {
         // Uses the same version as Login, but goes through the separate TempAppLink, so the main
         // link's state is not touched.
         TempAppLink.Login( userName, password, Assembly.GetEntryAssembly().GetName().Version.ToString() );
      }

      /// <summary>
      /// 请求缓存数据（商品、财务、权证、板块等清单）：mdate 为本地已有数据的时间，DateTime.MinValue 表示全部。
      /// 应答由 ResponseCache 解析，经 Response 事件返回（ServerType.Main，code，CacheResponseData）。
      /// </summary>
      public static void RequestCache( AppFunction code, DateTime mdate )
      {
         // A new converter is built for each call and holds no state between requests.
         ConverPack conv = new ConverPack();
         // The function code is sent both as the request id and as text in the packet. The date
         // goes as "yyyy-MM-dd HH:mm:ss" with a 24-hour clock, or as an empty string for MinValue,
         // which asks for everything.
         AppLink.RequestData( (int)code, conv.BuildXmlDataSet(
            CreatePack.CreateRequestPack( PackType.RequestCacheData ),
            EnumTypeToString.GetStringAppFunctionCode( code ),
            mdate == DateTime.MinValue ? string.Empty : mdate.ToString( "yyyy-MM-dd HH:mm:ss" ) ) );
      }

      #endregion

      #region 行情请求组包

      /// <summary>
      /// 把一条请求行加入该行情服务器的请求表；请求表由调用方在组包完成后逐服务器发送。
      /// </summary>
      private static void AddSendQuest( int serverId, XmlDataRow row, Dictionary<int, XmlDataTable> requestList )
      {
         // Creating a server's table and adding to it happen under one lock, so two callers cannot
         // both create a table for the same server.
         lock ( AddSendRequest )
         {
            if ( !requestList.ContainsKey( serverId ) )
            {
               // Each per-server table is named with a fresh GUID.
               requestList.Add( serverId, new XmlDataTable( Guid.NewGuid().ToString() ) );
            }
            requestList[serverId].Add( row );
         }
      }

      /// <summary>
      /// 同 AddSendQuest，但每个服务器的请求表只留第一行：多于 3 个字段的行按历史行情请求发出，
      /// 一个请求只带表的第一行，所以同一服务器的其余行立即以 reqCode 单独发送。
      /// </summary>
      private static void AddAndSendRequest( int serverId, XmlDataRow row, ReqHisQuote reqCode, Dictionary<int, XmlDataTable> requestList )
      {
         // Only the check-and-insert of the first row is locked; the immediate send further down
         // runs outside the lock.
         lock ( AddSendRequest )
         {
            if ( !requestList.ContainsKey( serverId ) )
            {
               XmlDataTable rows = new XmlDataTable( Guid.NewGuid().ToString() );
               rows.Add( row );
               requestList.Add( serverId, rows );
               // The first row for a server stays in the table for the caller to send later; only
               // later rows go out at once.
               return;
            }
         }
         // Rows for a server id with no link in netlinkerList are dropped without notice.
         if ( netlinkerList.ContainsKey( serverId ) )
         {
            netlinkerList[serverId].RequestQuoteData( reqCode, row );
         }
      }

      /// <summary>
      /// 向行情服务器请求各交易所的交易日；应答为 TransactionDate 推送（netLinkers_HisQuoteMsg）。
      /// </summary>
      private static void RequestExchangeDate( ServerType serverType )
      {
         if ( !netlinkerList.ContainsKey( (int)serverType ) )
         {
            return;
         }
         // This request carries no rows, so an empty table with a GUID name is sent as the body.
         netlinkerList[(int)serverType].RequestQuoteData( ReqHisQuote.ReqQuoteExchangeDate, new XmlDataTable( Guid.NewGuid().ToString() ) );
      }

      #endregion

      #region 品种组配置更新

      /// <summary>
      /// 以交易日更新该交易所的全部品种组配置，返回更新的配置数（0 表示内存中还没有该交易所的配置）。
      /// 调用方持有 GroupConfigManager.SyncRoot。
      /// </summary>
      private static int UpdateGroupConfigByExchangeDate( string exchangeCode, DateTime tradeDate )
      {
         // Matches are copied first and updated afterwards, so the GoodsGroupConfigUp raised for
         // each one does not fire while Configs is being enumerated.
         List<GoodsGroupConfig> configs = new List<GoodsGroupConfig>();
         foreach ( GoodsGroupConfig config in GroupConfigManager.Configs )
         {
            if ( config.ExchangeCode == exchangeCode )
            {
               configs.Add( config );
            }
         }
         foreach ( GoodsGroupConfig config in configs )
         {
            UpdateGroupConfigByExchangeDate( config, tradeDate );
         }
         // The count of matched configs; 0 when the exchange has no config in memory.
         return configs.Count;
      }

      /// <summary>
      /// 设置品种组的交易日，并把开盘、收盘、清算时间点移到新交易日（时刻不变）。
      /// </summary>
      private static void UpdateGroupConfigByExchangeDate( GoodsGroupConfig config, DateTime tradeDate )
      {
         // Only the date part is kept, so a trade date that carries a time of 15:20 is stored at
         // midnight.
         config.TradeDate = tradeDate.Date;
         for ( int i = 0; i < config.Time.Count; i++ )
         {
            TradeTime time = config.Time[i];
            // The time of day is kept and the date is swapped. For example, an open at 09:30 on
            // the old date becomes 09:30 on tradeDate. Each entry is replaced by a new TradeTime
            // of the same type.
            config.Time[i] = new TradeTime( time.TradeTimeType, config.TradeDate + time.DateTime.TimeOfDay );
         }
         OnGoodsGroupConfigUp( config );
      }

      /// <summary>
      /// 以开收盘推送更新品种组的交易时间点：开盘、收盘、清算时刻为 "hhmm" 文本，落在品种组的交易日
      /// （未收到交易日时为服务器当天）；不是数字的时刻不设。预收盘、标志和第三时刻在配置中没有对应项。
      /// </summary>
      private static void UpdateGoodsGroupConfigOpenClose( string openPrice, string preClosingPrice, string closePrice,
         string isTrueFlag, string closingPrice, string newThreePrice, GoodsGroupConfig config )
      {
         // MinValue means no trade date has arrived yet, so the date part of the server's current
         // time is used instead.
         DateTime tradeDate = config.TradeDate == DateTime.MinValue ? ApplicationParamater.ServerTimeNow.Date : config.TradeDate.Date;
         // The list is cleared before refilling, so a time that fails to parse is left out rather
         // than kept from before.
         config.Time.Clear();
         AddTradeTime( config, TradeTimeType.OpenPrice, openPrice, tradeDate );
         AddTradeTime( config, TradeTimeType.ClosePrice, closePrice, tradeDate );
         AddTradeTime( config, TradeTimeType.ClearPrice, closingPrice, tradeDate );
         OnGoodsGroupConfigUp( config );
      }

      private static void AddTradeTime( GoodsGroupConfig config, TradeTimeType type, string hhmm, DateTime tradeDate )
      {
         int value = 0;
         if ( !int.TryParse( hhmm, out value ) )
         {
            return;
         }
         // "0930" parses to 930, giving 9 hours and 30 minutes; "30" gives 00:30. A leading zero
         // is allowed because the text is parsed as a number.
         config.Time.Add( new TradeTime( type, tradeDate.AddHours( value / 100 ).AddMinutes( value % 100 ) ) );
      }

      private static void OnGoodsGroupConfigUp( GoodsGroupConfig config )
      {
         if ( GoodsGroupConfigUp != null )
         {
            // The sender is null because LinkerManager is static.
            GoodsGroupConfigUp( null, new GoodsGroupConfigEventArgs( config ) );
         }
      }

      #endregion

      #region 行情链路事件

      /// <summary>
      /// 行情链路的应答（应答组报文）：行情权限应答 RetCode 1 为允许，其它为拒绝；
      /// 结果记入链路状态并经 Response 事件返回（链路的 ServerType，RequestHqPremiss，LogOnState）。
      /// 其它功能码不处理。
      /// </summary>
      private static void QuoteLink_Response( object sender, Communication.ResponseEventArgs e )
      {
         try
         {
            NetLinker linker = (NetLinker)sender;
            // Any function code other than RequestHqPremiss falls through and is ignored.
            switch ( (QuoteFunction)e.FunctionCode )
            {
               case QuoteFunction.RequestHqPremiss:
                  ResponseHqPremiss( linker, e );
                  break;
            }
         }
         catch ( Exception ex )
         {
            // Exceptions are logged here and not rethrown, so they do not reach the link that
            // raised the event.
            AddinConsole.FileLog.Write( ex );
         }
      }

      private static void ResponseHqPremiss( NetLinker linker, Communication.ResponseEventArgs e )
      {
         string msg = MessageDataResolver.FromDatagram( e.Datagram );
         XmlDataSet pRs = MessageDataResolver.ToXmlDataSet( msg );
         if ( pRs == null )
         {
            return;
         }
         // A missing or non-numeric RetCode stays 0 and is cast to LogOnState like any other code.
         int retCode = 0;
         if ( pRs.Primary.Contains( "RetCode" ) )
         {
            int.TryParse( pRs.Primary["RetCode"].Value.ToString(), out retCode );
         }
         LogOnState state = (LogOnState)retCode;
         // The link status is marked as connected only when the state equals LogOnState.Success.
         SetLinkerStatus( linker.Id, "行情服务", linker.ConnectedEndPoint.Address, linker.ConnectedEndPoint.Port.ToString(), state == LogOnState.Success );
         if ( state != LogOnState.Success )
         {
            AddinConsole.FileLog.Write( linker.Id.ToString() + " 号行情服务拒绝行情权限:" + msg );
         }
         if ( Response != null )
         {
            // The link's Id is cast to ServerType to tell the caller which quote server answered.
            Response( null, new ResponseEventArgs( (ServerType)linker.Id, e.FunctionCode, state ) );
         }
      }

      /// <summary>
      /// 行情控制推送：每个品种组一条 QuoteControl 事件，Goods 为该交易所、该品种组（Sort）的无代码商品，
      /// 消息为行情交易状态。
      /// </summary>
      private static void netLinkers_QuoteCtrlMsg( object sender, QuoteControlEventArgs e )
      {
         // Without subscribers, the packet is not walked at all.
         if ( QuoteControl == null )
         {
            return;
         }
         NetLinker linker = (NetLinker)sender;
         foreach ( GoodInfo info in e.GoodsInfo.Goods )
         {
            // One event is raised for each GoodInfo, so a push that covers several goods groups
            // raises several events.
            QuoteControl( null, new QuoteControlMessageEventArgs( ControlGoods( linker, info.ExchangeCode, info.GoodsGroupCode ), (QuoteControlMessage)info.HqTradeStatus ) );
         }
      }

      /// <summary>
      /// 计价控制推送：同 netLinkers_QuoteCtrlMsg，经 QuoteControl2 事件返回。
      /// </summary>
      private static void NetLinker_QuoteControl2( object sender, QuoteControlPriecEventArgs e )
      {
         if ( QuoteControl2 == null )
         {
            return;
         }
         NetLinker linker = (NetLinker)sender;
         foreach ( GoodInfoReckon info in e.GoodsInfo.Goods )
         {
            QuoteControl2( null, new QuoteControlMessageEventArgs( ControlGoods( linker, info.ExchangeCode, info.GoodsGroupCode ), (QuoteControlMessage)info.HqTradeStatus ) );
         }
      }

      /// <summary>
      /// 控制消息所指的品种组：999 号链路（名义行情）的交易所换成名义交易所，规则同交易日推送。
      /// </summary>
      private static QuoteGoods ControlGoods( NetLinker linker, int exchangeCode, int goodsGroupCode )
      {
         string exchange = exchangeCode.ToString();
         // The exchange is replaced only when the link's Id equals ServerType.Undefined and
         // NominalExchangeCode is not "250".
         if ( linker.Id == (int)ServerType.Undefined && QuoteCategoryManager.NominalExchangeCode != "250" )
         {
            exchange = QuoteCategoryManager.NominalExchangeCode;
         }
         // The goods has an empty code and QuoteCategory.Null. Only the exchange and Sort, which
         // holds the goods-group code, say which group is meant.
         QuoteGoods goods = new QuoteGoods( exchange, string.Empty, QuoteCategory.Null );
         goods.Sort = (GoodsType)goodsGroupCode;
         return goods;
      }

      #endregion
   }
}
