using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 商品基类：交易所代码加商品代码标识一个商品。
   /// Two goods of any derived type (Goods, QuoteGoods, StaticIndex) are equal when exchange and
   /// code are equal, so a Goods built as a lookup key finds the QuoteGoods it names.
   /// </summary>
   public abstract class GoodsBase
   {
      private readonly string m_ExchangeCode;
      private readonly string m_GoodsCode;

      protected GoodsBase( string exchangeCode, string goodsCode )
      {
         m_ExchangeCode = exchangeCode;
         m_GoodsCode = goodsCode;
      }

      /// <summary>
      /// 交易所代码
      /// </summary>
      public string ExchangeCode
      {
         get { return m_ExchangeCode; }
      }

      /// <summary>
      /// 商品代码
      /// </summary>
      public string GoodsCode
      {
         get { return m_GoodsCode; }
      }

      /// <summary>
      /// 标识："交易所代码 商品代码", e.g. "81 00005"; the key of GoodsKeyedCollection.
      /// </summary>
      public string Id
      {
         get { return m_ExchangeCode + " " + m_GoodsCode; }
      }

      public override bool Equals( object obj )
      {
         GoodsBase other = obj as GoodsBase;
         if ( other == null )
         {
            return false;
         }
         return m_ExchangeCode == other.m_ExchangeCode && m_GoodsCode == other.m_GoodsCode;
      }

      public override int GetHashCode()
      {
         return Id.GetHashCode();
      }

      /// <summary>
      /// The callers write goods into log lines; the Id names it there.
      /// </summary>
      public override string ToString()
      {
         return Id;
      }
   }
}
