using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一条新闻标题。The news lists show Title and key on Id.
   /// </summary>
   public class QuoteNewsLine
   {
      private readonly int m_Id;

      public QuoteNewsLine( int id )
      {
         m_Id = id;
      }

      /// <summary>
      /// 新闻编号
      /// </summary>
      public int Id
      {
         get { return m_Id; }
      }

      /// <summary>
      /// 标题
      /// </summary>
      public string Title { get; set; }

      /// <summary>
      /// 新闻类型（回应的 type 列）
      /// </summary>
      public int Kind { get; set; }

      /// <summary>
      /// 类型名称（回应的 classname 列）
      /// </summary>
      public string KindName { get; set; }

      /// <summary>
      /// 分类代码（回应的 classcode 列）
      /// </summary>
      public string Code { get; set; }

      /// <summary>
      /// 数据库类别（回应的 databasetype 列），组成新闻地址
      /// </summary>
      public int Category { get; set; }

      /// <summary>
      /// 发布时间
      /// </summary>
      public DateTime Time { get; set; }
   }
}
