/*
 * Adds nothing to GoodsBase: the constructor passes the exchange code and goods code straight to
 * the base.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 静态指标：报价列表固定显示的一个商品（交易所加代码）。
   /// </summary>
   public class StaticIndex : GoodsBase
   {
      public StaticIndex( string exchangeCode, string goodsCode )
         : base( exchangeCode, goodsCode )
      {
      }
   }
}
