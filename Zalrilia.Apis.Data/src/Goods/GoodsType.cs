using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 商品类型：代码表的 Sort 列，值即类型代码（1-39，见 QuoteRelevanceExpress 的代码表分组：
   /// 1,2,9,10,11,39 股票；6,14-17 债券；7,18,19,20,37 权证；8,13 指数；21-26,32,33 期货）。
   /// Named are the codes the code and the stand-in's data use; the names form the resource keys
   /// GoodsType_&lt;name&gt;.
   /// </summary>
   public enum GoodsType
   {
      /// <summary>未指定：交易日、开收盘推送里表示该交易所全部类型</summary>
      None = 0,
      /// <summary>A股</summary>
      Stock = 1,
      /// <summary>基金</summary>
      Fund = 3,
      /// <summary>衍生权证（衍生证）</summary>
      Warrants = 7,
      /// <summary>指数</summary>
      Index = 8,
      /// <summary>创业板股票</summary>
      GrowthStock = 10,
      /// <summary>港股</summary>
      HKStock = 11,
      /// <summary>重要指数</summary>
      ImportantIndex = 13,
      /// <summary>牛证</summary>
      BullContract = 18,
      /// <summary>熊证</summary>
      BearContract = 19,
      /// <summary>指数期货</summary>
      IndexFutures = 25,
      /// <summary>强麦</summary>
      Strong_gluten = 27,
      /// <summary>普麦</summary>
      Winter_Paper = 28,
      /// <summary>早籼稻</summary>
      Early_Indica_Paddy = 29,
      /// <summary>菜籽</summary>
      Oilseed_rape = 30,
      /// <summary>稻米期权</summary>
      RiceOption = 31,
      /// <summary>股票期权（非期货期权）</summary>
      NonFuturesOption = 34,
      /// <summary>期货期权</summary>
      FuturesOption = 36,
      /// <summary>差价合约</summary>
      Cfd = 38,
   }
}
