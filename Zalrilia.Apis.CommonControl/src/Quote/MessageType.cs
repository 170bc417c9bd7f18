using System;

namespace Zalrilia.Apis.CommonControl.Quote
{
   /// <summary>
   /// 图表消息的子类型 (lSubMessageType of an OpenMine message). Any other sub-type is a plain
   /// mine click.
   /// </summary>
   public enum MessageType
   {
      /// <summary>
      /// 打开投资日志(成交日志)
      /// </summary>
      OPEN_INVEST_LOG = 1
   }
}
