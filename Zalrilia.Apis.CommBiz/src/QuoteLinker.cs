/*
 * Wraps one NetLinker, created with the object and never replaced, and passes proxy, check code,
 * recreate flag, connect, close and quote requests straight to it. Each request overload ends in
 * the table overload, so every request reaches NetLinker.RequestQuoteData with the request code
 * cast to int.
 */
using System;
using Zalrilia.Apis.Communication;
using Zalrilia.Apis.Data;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
   /// <summary>
   /// 行情连接器：一种行情服务器（ServerType）一条链路。
   /// 行情链路不做登陆验证（与 AppLinker 不同，不设 IsLoginValid），连通后即可发送请求；
   /// 请求以 HistoryMerge30SecondQuote 报文发出，Tag2 为 ReqHisQuote 请求码。
   /// </summary>
   public class QuoteLinker
   {
      private NetLinker m_netlinker;

      public QuoteLinker()
      {
         m_netlinker = new NetLinker();
      }

      /// <summary>
      /// 行情链路
      /// </summary>
      public NetLinker NetLinker
      {
         get { return m_netlinker; }
      }

      /// <summary>
      /// 获取代理信息
      /// </summary>
      public ProxyLink Proxy
      {
         get { return m_netlinker.Proxy; }
         set { m_netlinker.Proxy = value; }
      }

      /// <summary>
      /// 行情服务器类型：链路号（加入服务器列表后为其 ServerType）
      /// </summary>
      public ServerType ServerType
      {
         // Read from the link's Id on each call; nothing is stored here.
         get { return (ServerType)m_netlinker.Id; }
      }

      /// <summary>
      /// 链路断开后是否需要重建
      /// </summary>
      public bool IsNeedReCreate
      {
         get { return m_netlinker.IsNeedReCreate; }
         set { m_netlinker.IsNeedReCreate = value; }
      }

      /// <summary>
      /// 设置行情校验码（登陆应答的 HqCheck）
      /// </summary>
      public void SetCheckCode( string checkCode )
      {
         // LinkerManager sets this right after creating the link and before Connect runs.
         m_netlinker.CheckCode = checkCode;
      }

      /// <summary>
      /// 连接
      /// </summary>
      public void Connect()
      {
         m_netlinker.Connect();
      }

      /// <summary>
      /// 关闭
      /// </summary>
      public void Close()
      {
         m_netlinker.Close();
      }

      /// <summary>
      /// 请求行情数据：每行一个品种（或一个分组）；行多于 3 个字段时按带时间段的历史行情请求发出（只发第一行）
      /// </summary>
      public void RequestQuoteData( ReqHisQuote reqCode, XmlDataTable rows )
      {
         m_netlinker.RequestQuoteData( (int)reqCode, rows );
      }

      /// <summary>
      /// 请求行情数据：一行
      /// </summary>
      public void RequestQuoteData( ReqHisQuote reqCode, XmlDataRow row )
      {
         // The single row gets its own table with a fresh GUID as its name, so each call builds a
         // new table.
         XmlDataTable rows = new XmlDataTable( Guid.NewGuid().ToString() );
         rows.Add( row );
         RequestQuoteData( reqCode, rows );
      }

      /// <summary>
      /// 请求历史行情多合一数据（K线、分时、分布、分价）
      /// </summary>
      public void ReQuestMuHisQuote( ReqHisQuoteMultiLine reqdata )
      {
         ConverPack builder = new ConverPack();
         // ConverPack turns the multi-line request into one row, which goes out through the
         // single-row overload with the ReqHisQuoteMultiLine code.
         RequestQuoteData( ReqHisQuote.ReqHisQuoteMultiLine, builder.ReqHisQuoteMultiLineToRow( reqdata ) );
      }
   }
}
