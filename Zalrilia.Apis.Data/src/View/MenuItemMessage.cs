using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 图表菜单项消息（IQuoteViewOperate.ChangeCycView 的参数）。代码只用到这个类型本身，没有用到任何成员。
   /// </summary>
   public enum MenuItemMessage
   {
   }
}
