using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 商品：代码表里的一行（名称、类型、关联代码）。
   /// </summary>
   public class Goods : GoodsBase
   {
      public Goods( string exchangeCode, string goodsCode )
         : base( exchangeCode, goodsCode )
      {
      }

      /// <summary>
      /// 名称
      /// </summary>
      public string Name { get; set; }

      /// <summary>
      /// 商品类型（代码表的 Sort 列）
      /// </summary>
      public GoodsType Sort { get; set; }

      /// <summary>
      /// 每手数量
      /// </summary>
      public int LotSize { get; set; }

      /// <summary>
      /// 行业代码
      /// </summary>
      public string SectorCode { get; set; }

      /// <summary>
      /// 关联代码（代码表的 RelateCode 列），如权证的正股、期货的标的
      /// </summary>
      public string RelevanceCode { get; set; }
   }
}
