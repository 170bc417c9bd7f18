/*
 * Holds one cached list response: its time, fixed when the object is built, and a set of rows that
 * the parser fills afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data.CommResponse
{
   /// <summary>
   /// 缓存列表回应（代码表、交易所、板块等）：列表时间和每行一个“列名→值”字典（空值与 "N/A" 不在字典中）。
   /// </summary>
   public class CacheResponseData
   {
      private readonly DateTime m_Time;
      /// <summary>
      /// It starts empty and has no setter, so rows are added to this same collection. Each row
      /// maps column names to values.
      /// </summary>
      private readonly Collection<Dictionary<string, string>> m_DataCollection = new Collection<Dictionary<string, string>>();

      public CacheResponseData( DateTime time )
      {
         m_Time = time;
      }

      /// <summary>
      /// 列表时间（回应的 MDATE/MDate；缺省为 DateTime.MinValue）
      /// </summary>
      public DateTime Time
      {
         get { return m_Time; }
      }

      /// <summary>
      /// 数据行
      /// </summary>
      public Collection<Dictionary<string, string>> DataCollection
      {
         get { return m_DataCollection; }
      }
   }
}
