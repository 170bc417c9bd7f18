using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 新闻类别。The home-page strip (QuoteNewsRelevance) and the HK panel (HKRelevance) name the
   /// same kinds differently, and LinkerManager.RequestGoodsNews names the requests; the aliases
   /// give each kind one value, so a reply filed under its kind reaches the tab of every view.
   /// </summary>
   public enum NewsKind
   {
      /// <summary>新闻（最新、一般新闻，NewsList 请求）</summary>
      News = 0,
      /// <summary>最新新闻</summary>
      Latest = News,

      /// <summary>公司新闻（CompanyNews 请求）</summary>
      CompanyNews = 1,
      /// <summary>公司新闻</summary>
      Company = CompanyNews,

      /// <summary>财经新闻（FinanceNews 请求）</summary>
      FinancialNews = 2,
      /// <summary>财经新闻</summary>
      Finance = FinancialNews,
      /// <summary>公司财经</summary>
      CompanyFinance = FinancialNews,

      /// <summary>会员金评（滚动新闻，按标名新闻权限请求）</summary>
      VipNews = 3,
      /// <summary>标名新闻页</summary>
      Nominal = VipNews,
   }
}
