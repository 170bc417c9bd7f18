using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 首页请求执行一项功能（IWebNavigateFistPage.FunctionEnter）。代码只用到这个类型本身。
   /// </summary>
   public class FunctionExcuteArgs : EventArgs
   {
   }
}
