using System;

namespace Zalrilia.Apis.CommonControl
{
   /// <summary>
   /// 地址事件参数: the address a news click asks the host to open.
   /// </summary>
   public class UriEventArgs : EventArgs
   {
      private readonly Uri m_Url;

      public UriEventArgs( Uri url )
      {
         m_Url = url;
      }

      /// <summary>
      /// 地址
      /// </summary>
      public Uri Url
      {
         get { return m_Url; }
      }
   }
}
