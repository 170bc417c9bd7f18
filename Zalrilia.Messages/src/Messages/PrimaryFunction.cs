using System;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 主功能号（Datagram.Tag），各值互不相同
   /// </summary>
   public enum PrimaryFunction : byte
   {
      /// <summary>执行结果：Tag2 为结果码（链路状态、Ping 应答等）</summary>
      ExecResult = 1,
      /// <summary>链路管理：Tag2 为 ControlFunction 的状态码</summary>
      LinkManagement = 2,

      // 应答组：Tag2 为功能码，数据为 XML 报文
      /// <summary>用户管理（登录、改密码的应答）</summary>
      UserManagement = 10,
      CustomerFund = 11,
      CustomerPosition = 12,
      CustomerOrder = 13,
      CustomerDeliver = 14,
      CustomerAccountInfo = 15,
      CustomerPositonKeep = 16,
      CommodityQuote = 17,
      KPITEM = 18,
      FormulaConist = 19,
      ProxyManage = 20,
      AlertMoneyHisAnalyze = 21,
      /// <summary>客户消息（应用数据请求的应答）</summary>
      CustomerMsg = 22,

      /// <summary>行情控制推送（交易状态、交易日）</summary>
      HQControl = 30,
      /// <summary>行情控制推送（计价）</summary>
      HQControlReckon = 31,
      /// <summary>历史行情应答（二进制）</summary>
      HistoryQuote2 = 32,
      /// <summary>历史分笔应答（二进制）</summary>
      HistoryQuoteTickData = 33,
      /// <summary>实时行情推送（二进制，见 QuoteConverter）</summary>
      Quote2 = 34,

      /// <summary>Ping 测试请求</summary>
      CheckNetPingPong = 40,
      /// <summary>应用数据请求</summary>
      Notify = 50,
      /// <summary>公告请求</summary>
      Notice = 51
   }
}
