using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 行情服务功能号（行情请求的 Tag2）。
   /// </summary>
   public enum QuoteFunction
   {
      /// <summary>
      /// 请求行情权限：行情链路连通后发出，数据为空。取 8，紧接历史行情请求号（ReqHisQuote 0..7）之后。
      /// </summary>
      RequestHqPremiss = 8
   }
}
