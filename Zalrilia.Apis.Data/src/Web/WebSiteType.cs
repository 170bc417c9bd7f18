using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 资讯网页的种类（InfoManager 按它打开页面，InformationForm 按它处理按键）。
   /// 0 names none: an InformationForm whose CurrentSiteType InfoManager leaves unset (every page
   /// but the F10/F11 ones) takes no stock lookup for a typed key.
   /// </summary>
   public enum WebSiteType
   {
      /// <summary>
      /// A 股 F10
      /// </summary>
      ASharesF10 = 1,
      /// <summary>
      /// 港股 F10
      /// </summary>
      HSharesF10,
      /// <summary>
      /// 港股 F11
      /// </summary>
      HSharesF11,
      /// <summary>
      /// A 股预测
      /// </summary>
      ASharesForecast,
      /// <summary>
      /// 港股预测
      /// </summary>
      HSharesForecast,
      /// <summary>
      /// 财经新闻
      /// </summary>
      FinanceNew,
      /// <summary>
      /// A 股频道
      /// </summary>
      ASharesChannel,
      /// <summary>
      /// 港股频道
      /// </summary>
      HSharesChannel,
      /// <summary>
      /// 黄金频道
      /// </summary>
      GoldChannel,
      /// <summary>
      /// 期货频道
      /// </summary>
      FuturesChannel,
      /// <summary>
      /// 外汇频道
      /// </summary>
      ForeignExchangeChannel,
      /// <summary>
      /// A 股数据中心
      /// </summary>
      ASharesDataCenter,
      /// <summary>
      /// 港股数据中心
      /// </summary>
      HSharesDataCenter,
      /// <summary>
      /// 主要指数
      /// </summary>
      MainIndexBrower,
      /// <summary>
      /// 公告日历
      /// </summary>
      PublicityCalendar,
      /// <summary>
      /// 综合新闻
      /// </summary>
      NewColligate,
      /// <summary>
      /// 其他新闻
      /// </summary>
      OtherNews,
      /// <summary>
      /// 多边指数
      /// </summary>
      MultilateraIndex,
      /// <summary>
      /// 单项指数
      /// </summary>
      Single
   }
}
