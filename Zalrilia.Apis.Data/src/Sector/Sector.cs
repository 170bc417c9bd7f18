/*
 * Holds an industry sector as a code fixed at construction and a name that callers can still
 * change later.
 */
using System;

namespace Zalrilia.Apis.Common
{
   /// <summary>
   /// 行业：行业代码和名称。
   /// </summary>
   public class Sector
   {
      /// <summary>
      /// Readonly, so the code stays the one passed to the constructor.
      /// </summary>
      private readonly string m_Code;

      public Sector( string code, string name )
      {
         m_Code = code;
         Name = name;
      }

      /// <summary>
      /// 行业代码
      /// </summary>
      public string Code
      {
         get { return m_Code; }
      }

      /// <summary>
      /// 名称
      /// </summary>
      public string Name { get; set; }
   }
}
