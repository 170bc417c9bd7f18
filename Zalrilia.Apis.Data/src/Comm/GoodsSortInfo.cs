using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 行情排行请求条件（LinkerManager.RequestQuoteSort）。交易所、分类和字段都可以是逗号分隔的列表。
   /// </summary>
   public class GoodsSortInfo
   {
      /// <summary>
      /// 交易所代码，逗号分隔
      /// </summary>
      public string ExchangeCode { get; set; }

      /// <summary>
      /// 商品分类，逗号分隔
      /// </summary>
      public string GoodsSort { get; set; }

      /// <summary>
      /// 商品代码（按代码排行时）
      /// </summary>
      public string GoodsCode { get; set; }

      /// <summary>
      /// 排行需要的数据字段，逗号分隔，最多十个
      /// </summary>
      public string NeedDataColumn { get; set; }
   }
}
