/*
 * Event payload for a key typed on an information page that selects a goods. It carries the page
 * kind the key came from and the goods chosen, both fixed at construction.
 */
using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 资讯网页上按键选中了一只商品（F10/F11 页面的键盘精灵）。
   /// </summary>
   public class WebSiteKeyPress : EventArgs
   {
      private readonly WebSiteType m_SiteType;
      private readonly QuoteGoods m_Goods;

      public WebSiteKeyPress( WebSiteType siteType, QuoteGoods goods )
      {
         m_SiteType = siteType;
         m_Goods = goods;
      }

      /// <summary>
      /// 页面种类
      /// </summary>
      public WebSiteType SiteType
      {
         get { return m_SiteType; }
      }

      /// <summary>
      /// 选中的商品
      /// </summary>
      public QuoteGoods Goods
      {
         get { return m_Goods; }
      }
   }
}
