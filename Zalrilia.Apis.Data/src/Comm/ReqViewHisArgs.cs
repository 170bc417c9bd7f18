using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 图表的历史数据（或信息地雷）请求参数，由 QuoteChartManager 发出，LinkerManager 转为行情请求。
   /// 时间是服务器时间文本。
   /// </summary>
   public class ReqViewHisArgs : EventArgs
   {
      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode { get; set; }

      /// <summary>
      /// 商品代码
      /// </summary>
      public string WareCode { get; set; }

      /// <summary>
      /// 商品分类（代码表 Sort 列）
      /// </summary>
      public string WareSort { get; set; }

      /// <summary>
      /// 请求类型：周期字符，或 QuoteHistoryRequestType 的字符（小写）
      /// </summary>
      public string ReqType { get; set; }

      /// <summary>
      /// 请求条数
      /// </summary>
      public int DataLen { get; set; }

      /// <summary>
      /// 开始时间
      /// </summary>
      public string StartTime { get; set; }

      /// <summary>
      /// 结束时间
      /// </summary>
      public string EndTime { get; set; }
   }
}
