using System;
using System.Collections.ObjectModel;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 静态指标集合
   /// </summary>
   public class StaticIndexCollection : Collection<StaticIndex>
   {
   }
}
