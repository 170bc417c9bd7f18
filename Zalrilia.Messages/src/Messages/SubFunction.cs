using System;

namespace Zalrilia.Messages
{
   /// <summary>
   /// 子功能号（Datagram.Tag2）。其取值随主功能号而定，见 ControlFunction 与应用功能码。
   /// </summary>
   public enum SubFunction : ushort
   {
   }
}
