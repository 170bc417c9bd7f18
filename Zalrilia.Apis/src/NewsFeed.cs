using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalrilia.Apis.CommBiz;
using Zalrilia.Apis.CommonControl;
using Zalrilia.Apis.Data;
using Zalrilia.Apis.Data.CommResponse;

namespace Zalrilia.Apis
{
   /// <summary>
   /// 新闻: requests the news of the current goods and the rolling news through LinkerManager and
   /// hands the replies (LinkerManager.Response) to the news views: the home-page strip
   /// (QuoteNewsRelevance: 最新新闻 = the rolling news, 公司新闻, 财经新闻, 会员金评) and the HK
   /// panel (HKRelevance: 最新新闻 = the goods' news, 公司新闻, 财经新闻). Either view may be null.
   /// </summary>
   internal class NewsFeed : IDisposable
   {
      /// <summary>
      /// 每次请求与每个列表的新闻条数
      /// </summary>
      public const int NewsLength = 20;

      private readonly QuoteNewsRelevance strip;
      private readonly HKRelevance relevance;
      private readonly object syncRoot = new object();
      private QuoteGoods goods;

      /// <summary>
      /// 已收到的滚动新闻 (newest first) and the time of the last reply: the next request asks for
      /// later ones.
      /// </summary>
      private List<QuoteNewsLine> rollingNews = new List<QuoteNewsLine>();
      private DateTime rollingTime = DateTime.MinValue;

      public NewsFeed( QuoteNewsRelevance strip, HKRelevance relevance )
      {
         this.strip = strip;
         this.relevance = relevance;
         LinkerManager.Response += new EventHandler<ResponseEventArgs>( LinkerManager_Response );
      }

      public void Dispose()
      {
         LinkerManager.Response -= new EventHandler<ResponseEventArgs>( LinkerManager_Response );
      }

      /// <summary>
      /// 当前商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return goods; }
      }

      /// <summary>
      /// 换商品: the views show the goods; its news (general, company, financial, member
      /// commentary) and the rolling news are requested afresh.
      /// </summary>
      public void SetGoods( QuoteGoods goods )
      {
         lock ( syncRoot )
         {
            this.goods = goods;
            rollingNews.Clear();
            rollingTime = DateTime.MinValue;
         }
         if ( strip != null )
         {
            strip.Goods = goods;
         }
         if ( relevance != null )
         {
            relevance.Goods = goods;
         }
         // the rolling news first: the strip selects the first tab that gets news
         RequestRollingNews();
         LinkerManager.RequestGoodsNews( goods, NewsLength, NewsKind.VipNews );
         LinkerManager.RequestGoodsNews( goods, NewsLength, NewsKind.News );
         LinkerManager.RequestGoodsNews( goods, NewsLength, NewsKind.Company );
         LinkerManager.RequestGoodsNews( goods, NewsLength, NewsKind.Finance );
      }

      /// <summary>
      /// 滚动新闻 published since the last reply (all of the latest at first)
      /// </summary>
      public void RequestRollingNews()
      {
         DateTime time;
         lock ( syncRoot )
         {
            time = rollingTime;
         }
         LinkerManager.RequestRollingNews( time, NewsLength );
      }

      /// <summary>
      /// The news replies (network thread). A goods news reply is filed under the kind of its
      /// request and goes to the HK panel, and to the strip but for the general news (the strip's
      /// 最新新闻 is the rolling news). A rolling news reply with a Mark is the member commentary of
      /// the goods so identified; without one it is the rolling news, added above the lines
      /// already received. Replies for a goods other than the current one are dropped.
      /// </summary>
      private void LinkerManager_Response( object sender, ResponseEventArgs e )
      {
         QuoteNews news;
         bool toStrip = true;
         bool toRelevance = false;
         lock ( syncRoot )
         {
            if ( goods == null )
            {
               return;
            }
            switch ( (AppFunction)e.FunCode )
            {
               case AppFunction.NewsList:
               case AppFunction.CompanyNews:
               case AppFunction.FinanceNews:
                  news = (QuoteNews)e.Data;
                  if ( !goods.Equals( news.Goods ) )
                  {
                     return;
                  }
                  news.Kind = e.FunCode == (int)AppFunction.CompanyNews ? NewsKind.Company
                     : e.FunCode == (int)AppFunction.FinanceNews ? NewsKind.Finance : NewsKind.News;
                  toStrip = news.Kind != NewsKind.News;
                  toRelevance = true;
                  break;
               case AppFunction.RollingNews:
                  NewsResponseData data = (NewsResponseData)e.Data;
                  news = new QuoteNews( new Goods( goods.ExchangeCode, goods.GoodsCode ) );
                  List<QuoteNewsLine> lines = new List<QuoteNewsLine>( data.List );
                  if ( string.IsNullOrEmpty( data.Mark ) )
                  {
                     foreach ( QuoteNewsLine line in rollingNews )
                     {
                        if ( lines.Count < NewsLength && !lines.Exists( delegate( QuoteNewsLine l ) { return l.Id == line.Id; } ) )
                        {
                           lines.Add( line );
                        }
                     }
                     rollingNews = lines;
                     rollingTime = data.Time;
                     news.Kind = NewsKind.Latest;
                  }
                  else if ( data.Mark == goods.Id )
                  {
                     news.Kind = NewsKind.Nominal;
                  }
                  else
                  {
                     return;
                  }
                  foreach ( QuoteNewsLine line in lines )
                  {
                     news.List.Add( line );
                  }
                  break;
               default:
                  return;
            }
         }
         MethodInvoker show = delegate
         {
            if ( toStrip && strip != null )
            {
               strip.ResponseNews( news );
            }
            if ( toRelevance && relevance != null )
            {
               relevance.ResponseNews( news );
            }
         };
         Control view = strip ?? (Control)relevance;
         if ( view.IsHandleCreated )
         {
            view.BeginInvoke( show );
         }
         else
         {
            show();
         }
      }
   }
}
