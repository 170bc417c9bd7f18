using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 图表的复权方式（IQuoteViewOperate.CurrRehanotation / ViewRehabilitation）。代码只用到这个类型本身，没有用到任何成员。
   /// </summary>
   public enum Rehanotation
   {
   }
}
