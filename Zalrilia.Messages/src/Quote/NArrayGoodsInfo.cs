/*
 * Holds a list of GoodInfo entries behind a read-only property that returns the same list every
 * time.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 行情控制消息：品种组状态的列表
   /// </summary>
   public class NArrayGoodsInfo
   {
      private List<GoodInfo> m_Goods = new List<GoodInfo>();

      public List<GoodInfo> Goods
      {
         get { return m_Goods; }
      }
   }
}
