using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价商品集合，按商品 Id（"交易所代码 商品代码"）索引，并带有集合的报价类别。
   /// </summary>
   public class GoodsKeyedCollection : KeyedCollection<string, QuoteGoods>
   {
      private readonly QuoteCategory m_QuoteCategory;

      public GoodsKeyedCollection( QuoteCategory category )
      {
         m_QuoteCategory = category;
      }

      /// <summary>
      /// Takes the goods in their order; the same goods twice throws, as KeyedCollection does.
      /// </summary>
      public GoodsKeyedCollection( QuoteCategory category, Collection<QuoteGoods> goods )
         : this( category )
      {
         foreach ( QuoteGoods item in goods )
         {
            Add( item );
         }
      }

      /// <summary>
      /// 报价类别
      /// </summary>
      public QuoteCategory QuoteCategory
      {
         get { return m_QuoteCategory; }
      }

      /// <summary>
      /// 按商品 Id 查位置，不存在时为 -1。
      /// </summary>
      public int IndexOf( string id )
      {
         if ( id == null || !Contains( id ) )
         {
            return -1;
         }
         return IndexOf( this[id] );
      }

      protected override string GetKeyForItem( QuoteGoods item )
      {
         return item.Id;
      }
   }
}
