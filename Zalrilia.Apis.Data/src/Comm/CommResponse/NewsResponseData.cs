/*
 * Holds one rolling-news response. The time and item list are fixed by the constructor, while Mark
 * is set afterwards.
 */
using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 滚动新闻回应：回应时间、续取标记和新闻条目。
   /// </summary>
   public class NewsResponseData
   {
      private readonly DateTime m_Time;
      /// <summary>
      /// The collection is stored as passed in, so a null list stays null, and later changes the
      /// caller makes to that collection show through List.
      /// </summary>
      private readonly Collection<QuoteNewsLine> m_List;

      public NewsResponseData( DateTime time, Collection<QuoteNewsLine> list )
      {
         m_Time = time;
         m_List = list;
      }

      /// <summary>
      /// 回应时间（MDATE；缺省为 DateTime.MinValue）
      /// </summary>
      public DateTime Time
      {
         get { return m_Time; }
      }

      /// <summary>
      /// 新闻条目
      /// </summary>
      public Collection<QuoteNewsLine> List
      {
         get { return m_List; }
      }

      /// <summary>
      /// 标记（Mark；无则为空串）
      /// </summary>
      public string Mark { get; set; }
   }
}
