using System;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 公告（公告回应的一行）。
   /// </summary>
   public class Notice
   {
      /// <summary>
      /// 公告编号
      /// </summary>
      public string ID { get; set; }

      /// <summary>
      /// 标题
      /// </summary>
      public string Title { get; set; }

      /// <summary>
      /// 内容
      /// </summary>
      public string Content { get; set; }

      /// <summary>
      /// 发布时间
      /// </summary>
      public DateTime PublisherDate { get; set; }

      /// <summary>
      /// 修改时间（请求下一批公告时用）
      /// </summary>
      public DateTime MDate { get; set; }
   }
}
