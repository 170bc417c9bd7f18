using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 牛熊证种类。The value is the one-character code of the warrant table's Cbbc column; the
   /// name forms the resource key CbbcType_&lt;name&gt;.
   /// </summary>
   public enum CbbcType
   {
      /// <summary>未知（'\0'）</summary>
      None = 0,
      /// <summary>N 类：收回时无剩余价值</summary>
      N = 'N',
      /// <summary>R 类：收回时可有剩余价值</summary>
      R = 'R',
   }
}
