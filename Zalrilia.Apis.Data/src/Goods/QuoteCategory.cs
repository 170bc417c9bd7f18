using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 报价类别：决定报价表的列（QuoteCategoryDictionary）和各报价控件的布局。
   /// int values: configuration files (PriceQuote@Code, GoodsGroup@Category) and
   /// QuoteCategoryManager.GetCategory (4 stock, 5 index, 7 futures, 10 warrants, 12 warrants/CBBC,
   /// 13 CBBC, 14 futures option; 3 is the fallback for a sort no header lists) use the numbers.
   /// A control's own name for a configured category is an alias of it (W, WNT, WarrantCategory =
   /// Warrants; BB, CBCB = Cbbc; EqHkGoods = Stock), so the goods of that category take its layout.
   /// </summary>
   public enum QuoteCategory
   {
      /// <summary>无类别：默认布局</summary>
      Null = 0,
      /// <summary>相关商品列表</summary>
      Relevance = 1,
      /// <summary>基本：按抬头处理，未配置类型的商品的类别</summary>
      Basic = 3,
      /// <summary>股票</summary>
      Stock = 4,
      /// <summary>指数</summary>
      Index = 5,
      /// <summary>期货</summary>
      Futures = 7,
      /// <summary>权证</summary>
      Warrants = 10,
      /// <summary>权证牛熊</summary>
      WarrantsCbbc = 12,
      /// <summary>牛熊证</summary>
      Cbbc = 13,
      /// <summary>期货期权</summary>
      FutureOption = 14,
      /// <summary>股指期货</summary>
      FutureStockIndex = 15,

      // 内地报价卡片（PriceCard）
      /// <summary>低价股</summary>
      LowPriceStock = 20,
      /// <summary>B股</summary>
      StockB = 21,
      /// <summary>中小板</summary>
      SmallSizeMarket = 22,
      /// <summary>指数股</summary>
      IndexStock = 23,
      /// <summary>债券</summary>
      Bond = 24,
      /// <summary>权证</summary>
      Warrant = 25,
      /// <summary>LOF</summary>
      LOF = 26,
      /// <summary>ETF</summary>
      ETF = 27,
      /// <summary>基金</summary>
      Fund = 28,
      /// <summary>仓单期货</summary>
      WarrantFutures = 29,
      /// <summary>指导期货</summary>
      GuideFutures = 30,
      /// <summary>无仓期货</summary>
      NothingFutures = 31,
      /// <summary>现货期货</summary>
      SpotFutures = 32,
      /// <summary>市场</summary>
      Market = 33,
      /// <summary>板块</summary>
      Board = 34,
      /// <summary>特别组</summary>
      SpecialGroup = 35,

      // 港股（HKPriceCard / HKFinancePanel / PriceGoodsValue）
      /// <summary>权证: the HK warrants' category (Warrants), so HKPriceCard shows them in its warrant layout</summary>
      W = Warrants,
      /// <summary>衍生权证</summary>
      DW = 41,
      /// <summary>牛熊证: the CBBCs' category (Cbbc), HKPriceCard's call price layout</summary>
      BB = Cbbc,
      /// <summary>指数权证</summary>
      IW = 43,
      /// <summary>股票</summary>
      ST = 44,
      /// <summary>债券</summary>
      BC = 45,
      /// <summary>指数</summary>
      INDX = 46,
      /// <summary>一篮子权证</summary>
      BWRT = 47,
      /// <summary>单位信托</summary>
      UT = 48,
      /// <summary>权证: the HK warrants' category (Warrants), HKFinancePanel's warrant layout</summary>
      WNT = Warrants,
      /// <summary>牛熊证: the CBBCs' category (Cbbc), HKFinancePanel's warrant layout</summary>
      CBCB = Cbbc,
      /// <summary>指数权证</summary>
      IWNT = 51,
      /// <summary>衍生权证</summary>
      DWNT = 52,
      /// <summary>创业板</summary>
      GP2 = 53,
      /// <summary>港股创业板</summary>
      HGGP2 = 54,

      // 价格表（PriceSources）
      /// <summary>金属期货</summary>
      MetalFutures = 60,
      /// <summary>A股期货</summary>
      AFuture = 61,
      /// <summary>A股期权</summary>
      AOption = 62,
      /// <summary>港股期货</summary>
      HFuture = 63,

      // 相关商品（HKRelevanceGoods）
      /// <summary>一篮子标的</summary>
      BasketUnderlying = 70,
      /// <summary>认购权证</summary>
      CallWarrant = 71,
      /// <summary>认沽权证</summary>
      PutWarrant = 72,
      /// <summary>股指期货普通合约</summary>
      StockIndexFuturesNormalContract = 73,
      /// <summary>恒指期货普通合约</summary>
      HangSengIndexFuturesNormalContract = 74,
      /// <summary>国债期货普通合约</summary>
      NationalDebtFuturesNormalContract = 75,
      /// <summary>商品期货普通合约</summary>
      CommodityFuturesNormalContract = 76,
      /// <summary>雪球指数</summary>
      XueQiuIndex = 77,
      /// <summary>股票期权</summary>
      StockOption = 78,
      /// <summary>证监会指数</summary>
      SFC = 79,
      /// <summary>固定收益</summary>
      FixedIncome = 80,
      /// <summary>货币基金</summary>
      MFU = 81,
      /// <summary>混合基金</summary>
      MFM = 82,
      /// <summary>股本权证</summary>
      StockWarrants = 83,
      /// <summary>期货指数</summary>
      FTI = 84,
      /// <summary>灵活期权</summary>
      FlexOption = 85,

      // 成交明细（PriceChangeView）
      /// <summary>股票期权</summary>
      StockOptions = 90,
      /// <summary>股指期货</summary>
      IndexFutures = 91,
      /// <summary>ETF期权</summary>
      ETFOptions = 92,
      /// <summary>LOF基金</summary>
      LOFFunds = 93,
      /// <summary>ETF基金</summary>
      ETFFunds = 94,
      /// <summary>股票期货</summary>
      StockFutures = 95,
      /// <summary>商品期货</summary>
      CommodityFutures = 96,
      /// <summary>黄金</summary>
      GoldCategory = 97,
      /// <summary>其他</summary>
      OtherCategory = 98,
      /// <summary>权证: the warrants' category (Warrants), PriceChangeView's volume and direction columns</summary>
      WarrantCategory = Warrants,
      /// <summary>自定义期货</summary>
      DefinitionFutures = 100,
      /// <summary>期权</summary>
      OptionCategory = 101,
      /// <summary>权证期权</summary>
      WarrantOptions = 102,

      // 港股经纪队列（LinkerManager.RequestHKBroker）
      /// <summary>恒指成份股</summary>
      HsiGoods = 110,
      /// <summary>恒生指数</summary>
      HsiIndex = 111,
      /// <summary>国企成份股</summary>
      HscGoods = 112,
      /// <summary>国企指数</summary>
      HscIndex = 113,
      /// <summary>港股: the stocks' category (Stock); the detail window asks for the broker queue of Hong Kong goods only</summary>
      EqHkGoods = Stock,
      /// <summary>恒指远期</summary>
      HsiJkForward = 115,
   }
}
