/*
 * Holds a list of GoodInfoReckon entries behind a read-only property that returns the same list
 * every time.
 */
using System;
using System.Collections.Generic;

namespace Zalrilia.Quote
{
   /// <summary>
   /// 计价控制消息：品种组状态的列表
   /// </summary>
   public class NArrayGoodsInfoReckon
   {
      private List<GoodInfoReckon> m_Goods = new List<GoodInfoReckon>();

      public List<GoodInfoReckon> Goods
      {
         get { return m_Goods; }
      }
   }
}
