/*
 * Splits a subscription list into one request table per quote server and sends each table as a
 * single SubscribeQuote call.
 */
using System;
using System.Collections.Generic;
using Zalrilia.Apis.Data;
using Zalrilia.Messages;

namespace Zalrilia.Apis.CommBiz
{
   public static partial class LinkerManager
   {
      #region 实时行情订阅

      /// <summary>
      /// 订阅实时行情：把商品按行情权限分到各行情服务器（GetServerIndex），向每个服务器发出它的全部商品
      /// （NetLinker.SubscribeQuote，每个商品一行 ExchangeId、GoodsCode、Type = 商品类型码的字符）。
      /// 一次订阅代替该服务器此前的订阅；服务器随后推送这些商品的行情（TikQuote 事件）。
      /// 没有商品分到的服务器不发送。
      /// </summary>
      public static void SubscribeQuote( IEnumerable<Goods> goods )
      {
         // Maps a server index to the rows it will receive; it is filled by AddSendQuest.
         Dictionary<int, XmlDataTable> requestList = new Dictionary<int, XmlDataTable>();
         ConverPack packProvider = new ConverPack();
         foreach ( Goods item in goods )
         {
            ReqHisQuoteTik tik = new ReqHisQuoteTik();
            tik.ExchangeId = item.ExchangeCode;
            tik.GoodsCode = item.GoodsCode;
            // Type is the character whose code equals the Sort value; for example, a Sort of 49
            // gives "1".
            tik.Type = ( (char)(int)item.Sort ).ToString();
            // The server is chosen from the exchange code and the Sort value written in decimal.
            AddSendQuest( GetServerIndex( item.ExchangeCode, ( (int)item.Sort ).ToString() ), packProvider.ReqHisQuoteTikToRow( tik ), requestList );
         }
         foreach ( KeyValuePair<int, XmlDataTable> kvp in requestList )
         {
            // Tables for server indexes with no live link are skipped.
            if ( netlinkerList.ContainsKey( kvp.Key ) )
            {
               netlinkerList[kvp.Key].NetLinker.SubscribeQuote( kvp.Value );
            }
         }
      }

      #endregion
   }
}
