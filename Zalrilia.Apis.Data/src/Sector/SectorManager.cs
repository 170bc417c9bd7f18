/*
 * Process-wide sector table: a single shared collection that is never replaced, through which
 * callers add sectors and look them up by code.
 */
using System;
using Zalrilia.Apis.Data.Common;

namespace Zalrilia.Apis.Data
{
   /// <summary>
   /// 行业表：所有行业，按行业代码索引。
   /// </summary>
   public static class SectorManager
   {
      private static readonly SectorCollection sectors = new SectorCollection();

      public static SectorCollection Sectors
      {
         get { return sectors; }
      }
   }
}
