using System;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 港股经纪：经纪代码、简称和全称。
   /// </summary>
   public class Broker
   {
      private readonly string m_Code;

      public Broker( string code )
      {
         m_Code = code;
      }

      /// <summary>
      /// 经纪代码
      /// </summary>
      public string Code
      {
         get { return m_Code; }
      }

      /// <summary>
      /// 简称
      /// </summary>
      public string Abbreviation { get; set; }

      /// <summary>
      /// 全称
      /// </summary>
      public string Name { get; set; }
   }
}
