/*
 * Holds one goods' news headlines of one kind. The goods is fixed at construction, while Kind is
 * set afterwards and defaults to News (0) until then.
 */
using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 一个商品某一类别的新闻列表。
   /// </summary>
   public class QuoteNews
   {
      private readonly Goods m_Goods;
      /// <summary>
      /// Callers fill the list in place through List, because the property has no setter and the
      /// list is never replaced.
      /// </summary>
      private readonly Collection<QuoteNewsLine> m_List = new Collection<QuoteNewsLine>();

      public QuoteNews( Goods goods )
      {
         m_Goods = goods;
      }

      /// <summary>
      /// 商品
      /// </summary>
      public Goods Goods
      {
         get { return m_Goods; }
      }

      /// <summary>
      /// 新闻类别
      /// </summary>
      public NewsKind Kind { get; set; }

      /// <summary>
      /// 新闻标题，回应的顺序
      /// </summary>
      public Collection<QuoteNewsLine> List
      {
         get { return m_List; }
      }
   }
}
