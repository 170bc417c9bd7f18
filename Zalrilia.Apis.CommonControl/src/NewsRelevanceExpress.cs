using System;
using System.Globalization;
using Zalrilia.Apis.Data;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 新闻地址: the pages of the news site for a news line, a news column and the "更多" links.
   /// They live under ApplicationParamater.NewsAddressRoot (综合新闻服务), or under
   /// InformationRoot (资讯服务) when the logon reply named no news server:
   ///   News/NewsContent.aspx?Category={category}&amp;Id={id}&amp;Exchange={exchange}&amp;Code={code}  one article
   ///   News/NewsKind.aspx?Category={category}&amp;Code={column code}                      one news column
   ///   News/MoreNews.aspx?Type={type}                                                 goods-independent list
   ///   News/MoreNews.aspx?Exchange={exchange}&amp;Code={code}&amp;Expert={expert}            a goods' news list
   /// Each returns null while neither root is known.
   /// </summary>
   public static class NewsRelevanceExpress
   {
      /// <summary>
      /// 新闻正文地址
      /// </summary>
      public static Uri GetNewsUrlById( int category, QuoteGoods goods, int id )
      {
         return Build( string.Format( CultureInfo.InvariantCulture, "News/NewsContent.aspx?Category={0}&Id={1}&Exchange={2}&Code={3}",
            category, id, Uri.EscapeDataString( goods.ExchangeCode ), Uri.EscapeDataString( goods.GoodsCode ) ) );
      }

      /// <summary>
      /// 新闻栏目地址
      /// </summary>
      public static Uri GetKindNews( int category, string code )
      {
         return Build( string.Format( CultureInfo.InvariantCulture, "News/NewsKind.aspx?Category={0}&Code={1}",
            category, Uri.EscapeDataString( code ) ) );
      }

      /// <summary>
      /// 更多新闻 of a list that belongs to no goods (1: the member notices tab).
      /// </summary>
      public static Uri GetMoreNews( int type )
      {
         return Build( string.Format( CultureInfo.InvariantCulture, "News/MoreNews.aspx?Type={0}", type ) );
      }

      /// <summary>
      /// 更多新闻 of a goods (expert -1: all of its news, 0: its financial news).
      /// </summary>
      public static Uri GetMoreNews( QuoteGoods goods, int expert )
      {
         return Build( string.Format( CultureInfo.InvariantCulture, "News/MoreNews.aspx?Exchange={0}&Code={1}&Expert={2}",
            Uri.EscapeDataString( goods.ExchangeCode ), Uri.EscapeDataString( goods.GoodsCode ), expert ) );
      }

      private static Uri Build( string relative )
      {
         Uri root = ApplicationParamater.NewsAddressRoot ?? ApplicationParamater.InformationRoot;
         if ( root == null )
         {
            return null;
         }
         return new Uri( root, relative );
      }
   }
}
