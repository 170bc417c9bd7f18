// Stand-in server: stands in for the application and quote server the client logs in to.
// Quote handlers: requests of the quote links (Tag HistoryMerge30SecondQuote, Tag2 = the request
// code). Quote links do not log in; the first thing each sends is the quote permission request.
using System;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;
using Zalrilia.Communication;
using Zalrilia.Messages;

namespace QuoteServer.Handlers
{
   /// <summary>
   /// 行情链路的请求
   /// </summary>
   internal static class QuoteHandlers
   {
      public static void Register( Dispatcher dispatcher )
      {
         dispatcher.Add( (int)ControlFunction.HistoryMerge30SecondQuote, (int)QuoteFunction.RequestHqPremiss, HqPremiss );
      }

      /// <summary>
      /// 行情权限（链路连通后发出，不带数据）：应答组报文 Tag2=RequestHqPremiss，RetCode 1 允许；
      /// 随后推送交易日等（PushHandlers）
      /// </summary>
      private static void HqPremiss( Session session, Datagram datagram )
      {
         XmlDataRow reply = new XmlDataRow();
         reply.Add( new XmlFieldValue( "RetCode", FieldValueType.Int, (int)LogOnState.Success ) );
         session.SendXml( PrimaryFunction.CommodityQuote, (int)QuoteFunction.RequestHqPremiss, reply );
         // 行情链路已登录：推送交易日、开收盘、交易所变动与行情控制
         PushHandlers.Push( session );
      }
   }
}
